/*
 * Runs the start-up jingle: after a tenth of a second it plays the Jingle animator state and the
 * scene's audio. On non-mobile platforms, a click on the first child of the AnimationHandler
 * object skips it. Both skipping and LoadNextScene stop the audio and load the next scene in build
 * order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace NordeVia.Animation
{
    public class JingleAnimation : MonoBehaviour
    {
        #region Non-Unity methods
        public void StartAnimation()
        {
            Invoke("StartAfterDelay", 1f / 10);
        }

        public void LoadNextScene()
        {
            FindObjectOfType<AudioSource>().Stop();
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

        private void StartAfterDelay()
        {
            FindObjectOfType<Animator>().Play("Jingle");
            FindObjectOfType<AudioSource>().Play();
        }

        private void DetectCollision(Vector2 coordinates)
        {
            // A zero direction turns the cast into a point test that reports the collider under
            // the clicked world position.
            RaycastHit2D hit = Physics2D.Raycast(coordinates, new Vector2(0, 0));
            if (hit.collider != null)
            {
                if (hit.collider.transform == FindObjectOfType<AnimationHandler>().transform.GetChild(0))
                {
                    // Animace byla přeskočena
                    CancelInvoke();
                    // CancelInvoke above drops a still-pending StartAfterDelay, so it cannot start
                    // the jingle after the skip.
                    LoadNextScene();
                }
            }
        }
        #endregion

        #region Unity methods
        void Update()
        {
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    Vector2 clickCoordinates = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    DetectCollision(clickCoordinates);
                }
            }
        }
        #endregion
    }
}
