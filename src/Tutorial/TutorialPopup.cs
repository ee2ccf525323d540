/*
 * Shows a tutorial text panel: scenarios pick one of four fixed messages by stage index, and Close
 * hides the panel and raises the static OnClose event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial
{
    public class TutorialPopup : MonoBehaviour
    {
        [SerializeField] GameObject tutorialPopup;
        [SerializeField] Text tutorialPopupText;
        /// <summary>
        /// Indexes 0 to 3 are used as stages by the send-to-space, merge, pilots and planet-upgrade
        /// scenarios.
        /// </summary>
        string[] popupMessages = new string[]{"Welcome to space mail. Send spaceships to deliver letters",
                                              "Merging the spaceships, you will get the spaceships up one level. These ships can carry more letters and earn more for the flight.",
                                              "Pilots take on the sending of ships into space. For different types of spaceships need different pilots. Hire a pilot for first class spaceships",
                                              "You are delievering  letters too fast! Upgrade the planet to increase the amount of available letters"};

        /// <summary>
        /// Static, so listeners hear closes from any instance and must unsubscribe themselves.
        /// </summary>
        public static event Action OnClose;

        public void SetTutorialStage(int stage)
        {
            tutorialPopup.SetActive(true);
            // A stage outside 0 to 3 throws IndexOutOfRangeException after the panel has already
            // been shown.
            tutorialPopupText.text = popupMessages[stage];
        }

        public void Close()
        {
            tutorialPopup.SetActive(false);
            OnClose?.Invoke();
        }
    }
}
