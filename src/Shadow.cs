/*
 * Fades a black shadow sprite's alpha. LightOn and LightOff stop the previous one of their fades
 * and fade toward 0.217 or 0 at 0.1 per frame. Light starts an untracked fade by a relative step
 * at 0.01 per frame, which those two calls do not cancel. Every fade loop reads the shared
 * targetAlpha field each frame, so a later call also moves where a running fade stops.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class Shadow : MonoBehaviour
    {
        public SpriteRenderer sr;
        public bool state;
        public float targetAlpha;
        float addVal = 0.25f;
        Coroutine fade;

        public void Light(bool state, float val)
        {
            addVal = val;
            this.state = state;
            StartCoroutine(YAnim());
        }

        public void LightOn()
        {
            if (fade != null)
            {
                StopCoroutine(fade);
            }
            fade = StartCoroutine(YLightOn());
        }

        public void LightOff()
        {
            if (fade != null)
            {
                StopCoroutine(fade);
            }
            fade = StartCoroutine(YLightOff());
        }


        IEnumerator YAnim()
        {
            if (state)
            {
                // The target is relative to the current alpha, so repeated calls add up; alpha
                // and its target are clamped to 0..1, and alpha moves 0.01 per frame.
                float alpha = sr.color.a;
                targetAlpha = Mathf.Clamp(alpha + addVal, 0, 1);

                while (sr.color.a < targetAlpha)
                {
                    alpha = Mathf.Clamp(alpha + 0.01f, 0, 1);
                    // The color is rebuilt as black, so any tint on the sprite is replaced.
                    sr.color = new Color(0, 0, 0, alpha);
                    yield return null;
                }
            }
            else
            {
                float alpha = sr.color.a;
                targetAlpha = Mathf.Clamp(alpha - addVal, 0, 1);

                while (sr.color.a > targetAlpha)
                {
                    alpha = Mathf.Clamp(alpha - 0.01f, 0, 1);
                    sr.color = new Color(0, 0, 0, alpha);
                    yield return null;
                }
            }
            StopCoroutine(YAnim());
        }

        IEnumerator YLightOn()
        {
            float alpha = sr.color.a;
            // Clamping to the target stops exactly at 0.217. From 0 it takes three frames: 0.1,
            // 0.2, 0.217.
            targetAlpha = 0.217f;

            while (sr.color.a < targetAlpha)
            {
                alpha = Mathf.Clamp(alpha + 0.1f, 0, targetAlpha);
                sr.color = new Color(0, 0, 0, alpha);
                yield return null;
            }

        }

        IEnumerator YLightOff()
        {
            float alpha = sr.color.a;
            targetAlpha = 0;

            while (sr.color.a > targetAlpha)
            {
                // From 0.217 it takes three frames: 0.117, 0.017, 0.
                alpha = Mathf.Clamp(alpha - 0.1f, 0, 1);
                sr.color = new Color(0, 0, 0, alpha);
                yield return null;
            }
        }

    }
}
