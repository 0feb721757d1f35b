/*
 * Shows a sprite on this object's Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateButton : Singleton<ActivateButton>
{
    protected override bool DontDestroy => false;

    private Image image;

    protected override void Awake()
	{
        base.Awake();

        image = GetComponent<Image>();
    }
    
    public Sprite sprite
    {
        get => image.sprite;
        set
        {
            image.sprite = value;

            // A null sprite hides the button, and any other sprite shows it again.
            gameObject.SetActive(value != null);
        }
    }
}
