using UnityEngine;

/// <summary>
/// Empty placeholder; attaching it changes nothing yet.
/// </summary>
public class ScaleEffect : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
