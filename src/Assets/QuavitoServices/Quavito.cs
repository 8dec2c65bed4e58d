/*
 * Bridges a Unity game to a hosting web page and runs the start-up jingle. The first Quavito to
 * wake keeps itself across scene loads. It also copies its inspector choices into the static
 * Global fields, which the static methods read because they have no instance. Awake then either
 * starts the jingle prefab or loads the next scene in build order, depending on the platform and
 * the jingle setting. On WebGL with Quavito services it also tells the page the app is ready.
 * ShowContestForm parks a callback that the page later releases by calling ContestFormClosed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using NordeVia.Animation;
namespace NordeVia
{
    public class Quavito : MonoBehaviour
    {
        #region Declarations

        public delegate void Callback();

        public GameObject jingleAnimation;

        /// <summary>
        /// These start from the Global defaults; Awake writes the values, possibly changed in the
        /// inspector, back into Global.
        /// </summary>
        public Services services = Global.services;
        public Jingle jingle = Global.jingle;
        public static Quavito quavito = null;

        /// <summary>
        /// Only one pending contest callback is kept, so a second ShowContestForm before the form
        /// closes replaces the first.
        /// </summary>
        private static Callback callback;

        #endregion

        #region Enums
        public enum Services { Quavito, Disabled }
        public enum Jingle { Always, Disabled, Mobile }
        #endregion

        public static string Version
        {
            get
            {
                return "1.0.0";
            }
        }

        private void Awake()
        {
            Global.services = services;
            Global.jingle = jingle;

            DetectSingleton();

            PlatformDependentAction();
            UnityAppReady();
        }

        #region Receiver methods (called by Javascript)
        private void SoundMute(string value)
        {
            // The value "true" mutes all audio by zeroing the global listener volume, and "false"
            // restores full volume; bool.Parse throws on any other text.
            AudioListener.volume = (bool.Parse(value) ? 0 : 1);
            Debug.Log(string.Format("Unity: Quavito.SoundMute( {0} )", bool.Parse(value)));
        }

        private void ContestFormClosed()
        {
            Debug.Log("Unity: Quavito.ContestFormClosed()");
            // Releases the callback stored by ShowContestForm, so game flow resumes once the
            // page's form is done.
            callback();
        }
        #endregion

        #region Messages methods
        private static void UnityAppReady()
        {
            if (Global.services == Services.Quavito && Application.platform == RuntimePlatform.WebGLPlayer)
            {
                Application.ExternalCall("UnityAppReady");
            }
        }

        public static void ShowContestForm(int score, Callback callback)
        {
            if(Global.services == Services.Quavito && Application.platform == RuntimePlatform.WebGLPlayer)
            {
                Quavito.callback = callback;
                Application.ExternalCall("ShowContestForm", score);
                return;
            }
            Debug.Log(string.Format("Quavito.ShowContestForm( {0} )", score));
            // Outside WebGL, or with services disabled, there is no form to wait for, so the
            // caller continues at once.
            callback();
        }

        #endregion

        #region Privates
        private void DetectSingleton()
        {
            if (quavito == null)
            {
                quavito = this;
                DontDestroyOnLoad(this);
            }
            else if (quavito != this)
            {
                Destroy(gameObject);
            }
        }

        private void PlatformDependentAction()
        {
            // Mobile players get the jingle for both Always and Mobile, while editor, desktop and
            // WebGL get it only for Always. Without the jingle the next build-index scene loads
            // directly, and platforms not listed here do neither.
            switch (Application.platform)
            {
                //cases with jingle
                case RuntimePlatform.Android:
                case RuntimePlatform.IPhonePlayer:
                    if (jingle != Jingle.Disabled)
                    {
                        PlayJingleAnimation();
                    }
                    else
                    {
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    }
                    break;
                //cases with jingle only when always enabled
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.LinuxEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WindowsPlayer:
                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.OSXPlayer:
                    if (jingle == Jingle.Always)
                    {
                        PlayJingleAnimation();
                    }
                    else
                    {
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    }
                    break;
                case RuntimePlatform.WebGLPlayer:
                    if (jingle == Jingle.Always)
                    {
                        PlayJingleAnimation();
                    }
                    else
                    {
                        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                    }
                    break;
            }
        }

        private void PlayJingleAnimation()
        {
            if (jingleAnimation)
            {
                Instantiate(jingleAnimation).GetComponent<JingleAnimation>().StartAnimation();
            }
            else
            {
                // No scene load happens on this path, so with no prefab assigned the current scene
                // stays loaded.
                Debug.LogWarning("Quavito: JingleAnimation prefab is missing!");
            }
        }
        #endregion
    }

    /// <summary>
    /// Static settings shared between Quavito instances and its static methods; the defaults apply
    /// until a Quavito's Awake overwrites them.
    /// </summary>
    public class Global
    {
    // Services option
        public static Quavito.Services services = Quavito.Services.Disabled;
        public static Quavito.Jingle jingle = Quavito.Jingle.Mobile;

        
    }
}
