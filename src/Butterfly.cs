/*
 * Flies a butterfly between random child points of path. On enable it jumps to one point and
 * starts YFly. YFly picks a different point, faces it, glides there, rests 10 to 19 seconds and
 * then starts itself again. A looping move sound plays during each glide.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class Butterfly : MonoBehaviour
    {
        public Transform path;

        public int index;

        Transform from;

        AudioController ac;

        void OnEnable()
        {
            from = path.GetChild(UnityEngine.Random.Range(0, path.childCount));
            transform.position = from.position;

            StartCoroutine(YFly());
        }

        void Start()
        {
            ac = SoundManager.Instance.Init(SoundManager.SoundType.Effect, "Butterfly Move Loop", 1, true, transform);
        }

        void OnDisable()
        {
            if (ac != null)
            {
                ac.Stop();
            }

            StopCoroutine(YFly());
        }

        IEnumerator YFly()
        {
            float counter = 0f;
            Transform to = path.GetChild(UnityEngine.Random.Range(0, path.childCount));
            GetComponent<Animator>().Play("play_" + index);
            // OnEnable runs before Start, so ac is still null on the first flight and the sound
            // starts only from the second flight.
            if (ac != null)
            {
                ac.Play();
            }
            // path needs at least two children for this redraw to finish.
            while (to == from)
            {
                to = path.GetChild(UnityEngine.Random.Range(0, path.childCount));
            }

            if (to.position.x < from.position.x)
            {
                transform.localScale = Vector3.one;
            }
            else
            {
                transform.localScale = new Vector3(-1, 1f, 1f);

            }

            float distance = Vector3.Distance(from.position, to.position);
            // The step is fixed from the first frame's deltaTime. Example: distance 10 and
            // deltaTime 0.02 give 0.01 per frame, so the glide takes 100 frames whatever the later
            // frame times are.
            float speed = Time.deltaTime / (distance * 0.2f);

            while (counter < 1f)
            {
                counter = Mathf.Clamp(counter + speed, 0, 1f);
                transform.position = Vector3.Lerp(from.position, to.position, counter);
                yield return null;
            }

            GetComponent<Animator>().Play("default");

            from = to;

            ac.Stop();

            // The integer Random.Range excludes its upper bound, so the pause is a whole number
            // from 10 to 19 seconds.
            yield return new WaitForSeconds(UnityEngine.Random.Range(10, 20));

            StartCoroutine(YFly());
        }
    }
}
