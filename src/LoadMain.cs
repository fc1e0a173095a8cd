using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadMain : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Start-up scene that moves straight to "GamePlay".
        SceneManager.LoadScene("GamePlay");
    }
}
