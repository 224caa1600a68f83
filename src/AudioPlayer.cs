/*
 * Keeps one persistent music player across scene loads, restores its saved volume, and ties it to
 * a tagged UI slider in each scene. Awake settles the single instance and reads the stored volume.
 * Start and every sceneLoaded event then look up the slider. Slider changes flow through
 * OnValueChanged into the static SetVolume, which updates the shared AudioSource and writes the
 * value to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class AudioPlayer : MonoBehaviour
{
    private static AudioPlayer Instance;
    private static AudioSource audioSource;

    [SerializeField]
    private Slider sfxSlider;

    [SerializeField]
    private string musicSliderTag = "MusicSlider";

    void Awake()
    {
        // When a second player wakes, the older one is destroyed and the newer one takes over, so
        // the object from the latest scene wins.
        if (Instance != null && Instance != this)
        {
            Destroy(Instance.gameObject);
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        audioSource = GetComponent<AudioSource>();

        if (audioSource == null)
        {
            Debug.LogError("AudioSource component not found on AudioPlayer!");
        }
        else
        {
            // The saved choice replaces the source's default before any slider is set from it.
            audioSource.volume = PlayerPrefs.GetFloat("MusicVolume", audioSource.volume);
        }
    }

    void Start()
    {
        SetupSlider();
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        SetupSlider();
    }

    private void SetupSlider()
    {
        // Passing true includes inactive sliders. If none carries the tag, the field keeps its
        // earlier value, and a slider destroyed with the old scene compares equal to null, so the
        // block is skipped.
        Slider[] allSliders = Object.FindObjectsOfType<Slider>(true);

        foreach (var slider in allSliders)
        {
            if (slider.CompareTag(musicSliderTag))
            {
                sfxSlider = slider;
                break;
            }
        }

        if (sfxSlider != null)
        {
            // Clearing listeners first stops a slider that is found again from calling SetVolume
            // more than once per change.
            sfxSlider.onValueChanged.RemoveAllListeners();
            sfxSlider.onValueChanged.AddListener(OnValueChanged);
            // The value is set after the listener is attached, so a changed value fires
            // onValueChanged and stores the same volume again.
            sfxSlider.value = audioSource.volume;
        }
    }

    public static void SetVolume(float volume)
    {
        if (audioSource != null)
        {
            audioSource.volume = volume;
            PlayerPrefs.SetFloat("MusicVolume", volume);
            PlayerPrefs.Save();
        }
    }

    public void OnValueChanged(float value)
    {
        SetVolume(value);
    }
}
