/*
 * A shared event hub: Awake stores the instance in a static field, other scripts add and remove
 * handlers on its public delegates, and each Trigger method passes its argument to every handler
 * of one delegate in the order they were added. Subscribers such as GameManager do so in Start,
 * after this Awake has set Instance.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    /// <summary>
    /// Singleton hub of the game's events. Scripts subscribe with += and -=, and each Trigger method
    /// raises its event only when someone listens.
    /// </summary>
    public class EventsManager : MonoBehaviour
    {
        /// <summary>
        /// Set by the latest Awake, so a second EventsManager would replace the first.
        /// </summary>
        public static EventsManager Instance;

        public Action<HeartType> OnShowHeart;
        public Action<GameObject> OnMoveHeart;
        public Action OnShowHeartsMenu;
        public Action OnCheckHeartBar;
        public Action OnClickGiftBox;
        public Action<PickController> OnCurrentPickedObj;
        public Action<PickController> OnCurrentReleasedObj;
        public Action<Scene> OnLoadScene;
        public Action<Transform> OnRespawnThrowableObj;

        void Awake()
        {
            Instance = this;
        }

        public void TriggerShowHeart(HeartType type)
        {
            // The null check matters: invoking a delegate with no handlers would throw a
            // NullReferenceException.
            if (OnShowHeart != null)
                OnShowHeart(type);
        }

        public void TriggerMoveHeart(GameObject heart)
        {
            if (OnMoveHeart != null)
                OnMoveHeart(heart);
        }

        public void TriggerShowHeartsMenu()
        {
            if (OnShowHeartsMenu != null)
                OnShowHeartsMenu();
        }

        public void TriggerCheckHeartBar()
        {
            if (OnCheckHeartBar != null)
                OnCheckHeartBar();
        }

        public void TriggerClickGiftBox()
        {
            if (OnClickGiftBox != null)
                OnClickGiftBox();
        }

        public void TriggerCurrentPickedObj(PickController pc)
        {
            if (OnCurrentPickedObj != null)
                OnCurrentPickedObj(pc);
        }

        public void TriggerCurrentReleasedObj(PickController pc)
        {
            if (OnCurrentReleasedObj != null)
                OnCurrentReleasedObj(pc);
        }

        public void TriggerLoadScene(Scene scene)
        {
            if (OnLoadScene != null)
                OnLoadScene(scene);
        }

        public void TriggerRespawnThrowableObj(Transform obj)
        {
            if (OnRespawnThrowableObj != null)
                OnRespawnThrowableObj(obj);
        }
    }
}
