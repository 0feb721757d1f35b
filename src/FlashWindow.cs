/*
 * Flashes this object's Image: the alpha goes from 0 to 1 over showTime (0.1 s), stays at 1, and
 * Hide is called by name after stunTime (2 s). The hide coroutine then takes the alpha from 1 back
 * to 0 over hideTime (0.5 s).
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;


public class FlashWindow : Window
{
    private Image _image;

    #region VARIABLE
    //Время, на которое останемся на белом цвете
    private float stunTime = 2;
    //Время, которое потратим на показ Image
    private float showTime = 0.1f;
    //Время, которое потратим на скрытие Image
    private float hideTime = 0.5f;
    #endregion

    /// <summary>
    /// Looks up the Image on first use and then caches it.
    /// </summary>
    private Image image
    {
        get
        {
            if (_image == null)
            {
                _image = GetComponent<Image>();
            }
            return _image;
        }
    }

    protected override IEnumerator ShowDefaultCoroutine()
    {
        Color color = image.color;
        color.a = 0;
        float time = 0;

        while (time < showTime)
        {
            // Alpha grows in step with elapsed time. For example, 0.05 s into a 0.1 s show gives
            // an alpha of 0.5.
            color.a = time / showTime;
            image.color = color;

            yield return null;
            time += Time.deltaTime;
        }

        // The loop stops before the alpha reaches 1, so the end value is set here.
        color.a = 1;
        image.color = color;
        this.Invoke("Hide", stunTime);
    }

    protected override IEnumerator HideDefaultCoroutine()
    {
        Color color = image.color;
        color.a = 1;
        float time = hideTime;

        while (time > 0)
        {
            color.a = time / hideTime;
            image.color = color;

            yield return null;
            time -= Time.deltaTime;
        }

        color.a = 0;
        image.color = color;
    }
}
