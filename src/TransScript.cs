/*
 * Each time the object is enabled, replaces its Text content with Translator.Translate of the
 * current content.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Text))]
public class TransScript : MonoBehaviour
{
    private Text myText;

    private void Awake()
    {
        myText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        myText.text = Translator.Translate(myText.text);
    }
}
