/*
 * Base component for tutorial scenarios: it holds the hand and triangle pointers that subclasses
 * drive. StartTutorial and FinishTutorial raise the started and finished events, passing the
 * scenario itself. Subclasses decide in TryToActivateTutorialScenario whether to start, and an
 * override of StartTutorial must call the base or the started event is never raised.
 */
using System;
using Tutorial.Enums;
using Tutorial.Other;
using UnityEngine;

namespace Tutorial.Scenarios
{
    public abstract class BaseTutorialScenario : MonoBehaviour, ITutorialScenario
    {
        [SerializeField] protected TutorialHand tutorialHand;
        [SerializeField] protected TutorialTriangle tutorialTriangle;

        public event Action<ITutorialScenario> TutorialScenarioStartedEvent;
        public event Action<ITutorialScenario> TutorialScenarioFinishedEvent;

        public abstract TypeTutorialScenario GetTypeTutorialScenario { get; }

        public abstract bool TryToActivateTutorialScenario();

        protected virtual void StartTutorial()
        {
            TutorialScenarioStartedEvent?.Invoke(this);
        }

        protected void FinishTutorial()
        {
            TutorialScenarioFinishedEvent?.Invoke(this);
        }
    }
}
