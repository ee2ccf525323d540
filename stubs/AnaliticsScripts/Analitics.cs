// Stand-in for the game's analytics service, which can't be had here: it reports each event in the log.
using UnityEngine;

namespace AnaliticsScripts
{
    public static class Analitics
    {
        public static void SessionStart() => Debug.Log("Analytics: session start");

        public static void LocationWasOpened() => Debug.Log("Analytics: location was opened");
    }
}
