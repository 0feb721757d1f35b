using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Загрузчик уровней: shows its loading window and loads a level, through Photon in a room. Kept
/// across scenes.
/// </summary>
public class PhotonLoader : Singleton<PhotonLoader>
{
    [SerializeField] private Window loadingWindow = null;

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
