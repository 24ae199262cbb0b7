using UnityEngine;

public class ConversionScene : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        // Loads build index 0 at once, so this scene's own Update never does work.
        Application.LoadLevel(0);

    }

    // Update is called once per frame
    void Update()
    {
    }

}
