/*
 * Shows a movie from Resources/Video on this object's renderer, plays its sound, and switches to a
 * named scene when the movie stops or on a click after six seconds. Start loads and plays the
 * movie and hides the TextureDisplayCamera object. Update then switches scenes and hands
 * Director.Enqueue an action that shows that camera again.
 */
using UnityEngine;



public class AutoVideo : MonoBehaviour
{
    public string filename;
    public bool Loop;
    public string JumpToSceneOnFinish;
    /// <summary>
    /// Seconds since the first Update; a click can only skip once this passes 6.
    /// </summary>
    private float skipTimer = 0;
    

    private MovieTexture video;
    private AudioSource audioSource;
    private GameObject gameCam;
    private bool IsPlaying
    {
        get
        {
            return video != null && video.isPlaying;
        }
    }

    void Awake()
    {

        var videoObj = GameObject.Find("MobileVideo");
        if (videoObj != null)
        {
            Destroy(videoObj);
        }
    }

    void Start()
    {
        ResourceLoad();

        gameCam = GameObject.Find("TextureDisplayCamera");
        if (gameCam != null)
        {
            gameCam.SetActive(false);
            
        }
    }

    void ResourceLoad()
    {

        

        //playVideo
        video = Resources.Load<MovieTexture>("Video/" + filename);
        if (video == null)
        {
            // With no movie, IsPlaying stays false, so if a scene is set, Update switches on its
            // first frame.
            return;
        }

        video.filterMode = FilterMode.Point;
        transform.GetComponent<Renderer>().material.mainTexture = video;

        audioSource = GetComponent<AudioSource>();
        audioSource.clip = video.audioClip;

        //播放音樂
        video.loop = Loop;
        video.Play();
        // The clip is attached either way but only starts if music or sound is enabled.
        if (Settings.Music || Settings.Sound)
        {
            audioSource.Play();
        }
    }

    void Update()
    {
        skipTimer += Time.deltaTime;
        if (!string.IsNullOrEmpty(JumpToSceneOnFinish))
        {
            if(!IsPlaying || (skipTimer > 6 && Input.GetMouseButtonUp(0)))
            {

               
                Application.LoadLevel(JumpToSceneOnFinish);

                Director.Enqueue(ScriptEvent.Do(() => {
                    if (gameCam != null)
                    {
                        gameCam.SetActive(true);
                    }
                }));

            }
        }
    }

  

}
