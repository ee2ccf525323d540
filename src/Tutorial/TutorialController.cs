/*
 * Runs the tutorial scenarios found among this object's children one at a time, in hierarchy
 * order, and records progress in PlayerData. Init must run before the static members are used,
 * since they read the static instance. WillTutorialBeStarted hands the first unpassed type to
 * TryStartScenario; a scenario either reports itself engaged at once or raises its started event
 * later, and on its finished event the controller marks it passed, saves and moves on to the next
 * unpassed type.
 */
using Tools.InputModule;
using Tutorial.Enums;
using Tutorial.Scenarios;
using System.Linq;
using CoreScripts.PlayerData;

namespace Tutorial
{
    public class TutorialController : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Set by Init; the static members return defaults while it is null, except
        /// GetTutorialPopup, which needs it set.
        /// </summary>
        private static TutorialController instance;
        [UnityEngine.SerializeField] MyStandaloneInputModule inputModule;
        [UnityEngine.SerializeField] TutorialPopup tutorialPopup;
        [UnityEngine.SerializeField] Other.TutorialHand tutorialHand;

        /// <summary>
        /// None whenever no scenario is engaged.
        /// </summary>
        TypeTutorialScenario activeTutorialScenario;
        /// <summary>
        /// Types of the child scenarios, in the same order as tutorialScenarios.
        /// </summary>
        TypeTutorialScenario[] allTutorialScenarios;
        ITutorialScenario[] tutorialScenarios;

        public static bool IsTutorialStepPass(TypeTutorialScenario tutorialStep)
        {
            return PlayerData.DataProgress.IsTypeTutorialScenarioPassed(tutorialStep);
        }

        public static TutorialPopup GetTutorialPopup()
        {
            return instance.tutorialPopup;
        }

        public static bool WillTutorialBeStarted()
        {
            if (instance == null)
                return false;

            if (AreTheAllTutorialScenariosPassed())
                return false;

            // Only the first unpassed type is tried and its result returned even if false, so
            // later scenarios wait until this one finishes.
            foreach (var item in instance.allTutorialScenarios)
            {
                if (IsTutorialStepPass(item))
                {
                    continue;
                }
                else
                {
                    return instance.TryStartScenario(item);
                }
            }

            return false;
        }

        public static bool IsTutorialActive()
        {
            if (instance == null)
                return false;

            return instance.activeTutorialScenario != TypeTutorialScenario.None;
        }

        public static TypeTutorialScenario GetActiveTypeTutorialScenario
        {
            get
            {
                if (instance == null)
                    return TypeTutorialScenario.None;

                return instance.activeTutorialScenario;
            }
        }

        public static bool AreTheAllTutorialScenariosPassed()
        {
            // Unity's bool conversion also treats a destroyed controller as missing.
            if (!instance)
                return false;

            // Complete only when the saved passed count equals the number of child scenario types.
            return PlayerData.DataProgress.GetCountPassedTutorialScenarios() == instance.allTutorialScenarios.Length;
        }

        public void Init()
        {
            instance = this;
            tutorialScenarios = GetComponentsInChildren<ITutorialScenario>();
            allTutorialScenarios = tutorialScenarios.Select(x => x.GetTypeTutorialScenario).ToArray();

            tutorialHand.Init();
        }

        bool TryStartScenario(TypeTutorialScenario scenario)
        {
            // With duplicate types the first child wins; a type with no child returns false.
            var theScenario = tutorialScenarios.FirstOrDefault(x => x.GetTypeTutorialScenario == scenario);

            if (theScenario == null)
                return false;

            theScenario.TutorialScenarioStartedEvent += TutorialScenarioStarted;
            theScenario.TutorialScenarioFinishedEvent += TutorialScenarioFinished;
            activeTutorialScenario = scenario;

            // False means the scenario is waiting on its own trigger; it stays subscribed, and its
            // started event later sets the active type.
            var engaged = theScenario.TryToActivateTutorialScenario();
            if (!engaged)
            {
                activeTutorialScenario = TypeTutorialScenario.None;
            }
            else
            {
                // Called directly for an engaged scenario, which also removes the started handler
                // so that event is not handled again.
                TutorialScenarioStarted(theScenario);
            }
            return engaged;
        }

        void TutorialScenarioFinished(ITutorialScenario scenario)
        {
            scenario.TutorialScenarioFinishedEvent -= TutorialScenarioFinished;

            PlayerData.DataProgress.SetTypeTutorialScenarioAsPass(scenario.GetTypeTutorialScenario);
            activeTutorialScenario = TypeTutorialScenario.None;

            // Saved after marking the pass so a restart skips the finished step.
            PlayerData.Save(true);

            UnityEngine.Debug.Log(scenario + " Finished!");

            if (AreTheAllTutorialScenariosPassed())
                return;

            // Chains straight into the next unpassed scenario.
            WillTutorialBeStarted();
        }

        void TutorialScenarioStarted(ITutorialScenario scenario)
        {
            scenario.TutorialScenarioStartedEvent -= TutorialScenarioStarted;
            PlayerData.Save(true);
            UnityEngine.Debug.Log(scenario.ToString());

            activeTutorialScenario = scenario.GetTypeTutorialScenario;
        }
    }
}
