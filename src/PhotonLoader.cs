using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Level loader: shows its loading window while a level loads, through Photon in a room. Kept
/// across scenes.
/// </summary>
public class PhotonLoader : Singleton<PhotonLoader>
{
    [SerializeField] private Window loadingWindow = null;

    protected override void Awake()
    {
        base.Awake();
        SceneManager.sceneLoaded += SceneLoaded;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        SceneManager.sceneLoaded -= SceneLoaded;
    }

    /// <summary>
    /// Уровень загружен: скрыть окно загрузки.
    /// </summary>
    private void SceneLoaded(Scene scene, LoadSceneMode mode)
    {
        OffWindow();
    }

    public static void LoadLevelPhoton(string name)
    {
        if (Instance.loadingWindow != null)
            Instance.loadingWindow.Show();

        if (PhotonNetwork.inRoom)
            PhotonNetwork.LoadLevel(name);
        else
            SceneManager.LoadScene(name);
    }

    /// <summary>
    /// Скрыть окно загрузки.
    /// </summary>
    public static void OffWindow()
    {
        if (Instance.loadingWindow != null)
            Instance.loadingWindow.Hide();
    }
}
