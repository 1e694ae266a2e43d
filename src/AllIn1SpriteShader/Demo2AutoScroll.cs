/*
 * Runs a looping showcase that shows one descendant object at a time. Start hides the scene
 * description, sets the main camera's field of view to 60, hides every descendant and moves it to
 * its parent's origin. It then starts a coroutine that shows each descendant in turn for an equal
 * share of totalTime.
 */
using System.Collections;
using UnityEngine;

namespace AllIn1SpriteShader
{
    public class Demo2AutoScroll : MonoBehaviour
    {
        /// <summary>
        /// Includes this object's own Transform and every active descendant at any depth, collected
        /// once in Start.
        /// </summary>
        Transform[] children;
        public float totalTime;
        public GameObject sceneDescription;
        void Start()
        {
            sceneDescription.SetActive(false);
            Camera.main.fieldOfView = 60f;
            children = GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].gameObject != gameObject)
                {
                    children[i].gameObject.SetActive(false);
                    children[i].localPosition = Vector3.zero;
                }
            }
            // The root is counted in the divisor, so a totalTime of 10 with four descendants gives
            // 10 / 5 = 2 seconds per item.
            totalTime /= children.Length;
            StartCoroutine(ScrollElements());
        }

        IEnumerator ScrollElements()
        {
            int i = 0;
            while (true)
            {
                //Exclude current GameObject from moving around
                if (children[i].gameObject == gameObject)
                {
                    // The root is skipped without waiting, so no time slot is spent on it.
                    i = ++i % children.Length;
                    continue;
                }

                //Move around the attached effects
                children[i].gameObject.SetActive(true);
                yield return new WaitForSeconds(totalTime);
                children[i].gameObject.SetActive(false);
                // The modulo wraps the index back to 0 after the last entry, so the cycle repeats
                // forever.
                i = ++i % children.Length;
            }
        }
    }
}
