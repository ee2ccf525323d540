/*
 * Contract a tutorial scenario offers: its kind, an attempt to activate it, and events carrying
 * the scenario when it starts and finishes.
 */
using System;
using Tutorial.Enums;

namespace Tutorial.Scenarios
{
    public interface ITutorialScenario
    {
        TypeTutorialScenario GetTypeTutorialScenario { get; }

        /// <returns>Начался ли сценарий сразу</returns>
        bool TryToActivateTutorialScenario();

        event Action<ITutorialScenario> TutorialScenarioStartedEvent;
        event Action<ITutorialScenario> TutorialScenarioFinishedEvent;
    }
}
