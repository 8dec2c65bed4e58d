/*
 * GameControl is a singleton that lives across scenes and keeps the level index, the score and
 * flags that other scripts set. Awake keeps the first instance, finds the active scene's index in
 * levels, and switches IntroPC to IntroMobile on Android and iOS. Update waits for
 * continueButtonEnabled, then on click, up or space starts level 0 from a menu scene, reloads
 * after a game over or a failed end, or moves on to the next level or Completed. NewScene and
 * ReloadScene clear the flag so one press is never handled twice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControl : MonoBehaviour {

    public static GameControl instance;
    public AudioClip buttonSound;
    public float sfxVolume;
    public bool continueButtonEnabled;
    public bool gameOver;
    public bool endReached;
    public int birdNum;

    private string[] levels = { "Evmerix1", "Evmerix2", "Evmerix3", "Evmerix4", "Evmerix5", "Evmerix6", "Evmerix7", "Evmerix8", "Evmerix9", "Evmerix10", "Evmerix11", "Evmerix12", "Evmerix13", "Evmerix14", "Evmerix15" };
    private int currentLevelNum;
    private int score;
    
	void Awake () {

        // A second instance that arrives with a reloaded scene is destroyed, so the first one's
        // score and level index survive.
        if (instance == null)
        {
            instance = this;
            // If the active scene is not in levels, currentLevelNum keeps its earlier value, which
            // is 0 on first load.
            for (int i = 0; i < levels.Length; i++)
            {
                if (levels[i] == SceneManager.GetActiveScene().name)
                {
                    print("Start Scene " + SceneManager.GetActiveScene().name);
                    currentLevelNum = i;
                    break;
                }
            }

            // On first load (IntroPC) change to IntroMobile for Android, iOS
            if (SceneManager.GetActiveScene().name == "IntroPC")
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    NewScene("IntroMobile");
                }
            }
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        print("continueButtonEnabled " + continueButtonEnabled);
        if (continueButtonEnabled)
        {
            print("down " + (Input.GetMouseButtonDown(0) || Input.GetKeyDown("up") || Input.GetKeyDown("space")));
            if (Input.GetMouseButtonDown(0) || Input.GetKeyDown("up") || Input.GetKeyDown("space"))
            {
                if (SceneManager.GetActiveScene().name == "Completed"
                    || SceneManager.GetActiveScene().name == "IntroMobile"
                    || SceneManager.GetActiveScene().name == "IntroPC")
                {
                    AudioSource.PlayClipAtPoint(buttonSound, new Vector3(0, 0), sfxVolume);

                    // Starting from any menu scene always resets the run to the first level.
                    currentLevelNum = 0;
                    NewScene(levels[0]);
                }
                else
                {
                    if (gameOver || endReached)
                    {
                        AudioSource.PlayClipAtPoint(buttonSound, new Vector3(0, 0), sfxVolume);
                    }

                    if (gameOver)
                    {
                        // Reload map demo
                        ReloadScene();
                    }
                    else if (endReached)
                    {
                        // Moving on needs more than one bird left, and each pass adds 10 to the
                        // score. With 0 or 1 birds, the level is replayed.
                        if (birdNum > 1)
                        {
                            score += 10;
                            currentLevelNum++;
                            // After the fifteenth level, at index 14, the increment makes the
                            // index 15, which equals levels.Length, so Completed loads.
                            if (currentLevelNum == levels.Length)
                            {
                                NewScene("Completed");
                                print("Score: " + score);
                            }
                            else
                            {
                                NewScene(levels[currentLevelNum]);
                            }
                        }
                        else
                        {
                            // Reload map demo
                            ReloadScene();
                        }
                    }
                }
            }
        }
    }

    private void ReloadScene()
    {
        continueButtonEnabled = false;
        // Reloading by build index restarts whichever scene is active, levels or not.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    private void NewScene(string sceneName)
    {
        // Because the flag is cleared before loading, input is ignored in the new scene until
        // something such as ContinueButton.Enable sets it again.
        continueButtonEnabled = false;
        SceneManager.LoadScene(sceneName);
    }
}
