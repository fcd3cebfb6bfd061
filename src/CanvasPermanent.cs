/*
 * Persists across scene loads and, on each SceneController scene update, shows PanelTop only on
 * the map scene.
 */
using UnityEngine;

public class CanvasPermanent : MonoBehaviour {

    public CanvasPermanent()
    {
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        SceneController.Instance.OnSceneUpdated += OnSceneUpdated;
    }

    void OnSceneUpdated()
    {
        PanelTop.Instance.Show(SceneController.Instance.IsMap());
    }
}
