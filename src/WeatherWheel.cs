/*
 * Turns the weather wheel on mouse release: it asks the Wardrobe to change season, rotates the
 * sprite a quarter turn clockwise over one second and plays one of four randomly chosen button
 * sounds. isAnim blocks further clicks until the rotation ends.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class WeatherWheel : MonoBehaviour
    {
        #region Fields And Properties
        public Wardrobe wardrobe;
        public SpriteRenderer sr;
        private PickController pc;

        private bool isAnim;

        #endregion

        #region Start, YAnim + Callsbacks
        private void Start()
        {
            pc = GetComponent<PickController>();
            pc.OnMouseUp += HandleMouseUp;
        }

        private void HandleMouseUp()
        {
            if(isAnim)
            {
                return;
            }
            isAnim = true;
            wardrobe.ChangeSeason();
            StartCoroutine(YAnimRotation());
            // Integer Random.Range excludes its upper bound, so the suffix is 1, 2, 3 or 4.
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Weather Change Button " + UnityEngine.Random.Range(1, 5));
        }

        private IEnumerator YAnimRotation()
        {
            float counter = 0f;
            float from = sr.transform.eulerAngles.z;
            // Subtracting 90 turns the wheel clockwise; eulerAngles reads back in 0 to 360, so
            // e.g. a wheel at 270 goes to 180.
            float to = from - 90f;
            while(counter < 1f)
            {
                // Advancing by frame time makes the turn take about one second at any frame rate,
                // and the clamp lands it exactly on the target.
                counter = Mathf.Clamp(counter + Time.deltaTime, 0f, 1f);
                sr.transform.eulerAngles = new Vector3(0f, 0f, Mathf.Lerp(from, to, counter));
                yield return null;
            }
            isAnim = false;
        }
        #endregion
    }
}
