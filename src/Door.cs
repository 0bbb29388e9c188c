/*
 * Opens and closes a door on each mouse release. Opening shows every child, plays clips[1] and the
 * open animation, and hides sideWcTissue. Closing plays clips[0] and the close animation, shows
 * sideWcTissue and hides the children after a delay. IsOpen is flipped after that, and
 * OnChangeState receives the new value.
 */
using UnityEngine;
using System;

namespace Zalmera
{
    public class Door : MonoBehaviour
    {
        public AudioClip[] clips;

        public Action<bool> OnChangeState;

        public bool IsOpen;

        public GameObject sideWcTissue;

        public Animator anim;

        PickController pc;

        void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
            if (!IsOpen)
            {
                DisableChilds();
            }
        }

        void HandleMouseUp()
        {
            if (!IsOpen)
            {
                // Cancels a hide left pending by a close less than 0.3 s earlier; otherwise that
                // hide would hit the children just shown.
                CancelInvoke("DisableChilds");
                foreach (Transform t in transform)
                {
                    t.gameObject.SetActive(true);
                }

                // A short array or a null entry just skips the sound.
                if (clips.Length > 1 && clips[1] != null)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[1].name);
                }

                anim.Play("open");

                if (sideWcTissue != null)
                {
                    sideWcTissue.SetActive(false);
                }
            }
            else
            {
                // The children stay visible for 0.3 s while the close animation starts.
                Invoke("DisableChilds", 0.3f);

                if (clips.Length > 0 && clips[0] != null)
                {
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, clips[0].name);
                }

                anim.Play("close");

                if (sideWcTissue != null)
                {
                    sideWcTissue.SetActive(true);
                }
            }

            IsOpen = !IsOpen;

            if (OnChangeState != null)
            {
                OnChangeState(IsOpen);
            }
        }

        void DisableChilds()
        {
            foreach (Transform t in transform)
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
