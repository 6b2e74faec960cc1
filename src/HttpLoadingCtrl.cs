/*
 * Activates a loading text at once but keeps the label and background at zero alpha until the
 * optional delay ends, when Update reveals the stored text. Calling HideLoading before then clears
 * the pending text, so it never appears.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;

public class HttpLoadingCtrl : MonoBehaviour
{
    public UILabel textLabel;
    public UISprite textLabelBg;

    private float showTimeLeft;
    private string tempText;

    public void ShowLoading(string text, float delay)
    {
        Reset();
        NGUITools.SetActive(gameObject, true);

        if (delay > 0f)
        {
            tempText = text;
            showTimeLeft = delay;
        }
        else
        {
            DisplayText(text);
        }
    }

    public void HideLoading()
    {
        Reset();
        NGUITools.SetActive(gameObject, false);
    }

    private void Reset()
    {
        showTimeLeft = 0f;
        tempText = String.Empty;

        textLabel.text = String.Empty;
        textLabel.alpha = 0;
        textLabelBg.alpha = 0;
    }

    private void DisplayText(string text)
    {
        textLabel.text = text;
        textLabel.alpha = 255;
        textLabelBg.alpha = 255;
    }

    void Update()
    {
        // For example, a delay of 0.5 s at 0.2 s per frame goes 0.3, 0.1, -0.1, so the text
        // appears on the third frame.
        if (showTimeLeft > 0f)
        {
            showTimeLeft -= Time.deltaTime;
            if (showTimeLeft <= 0f)
            {
                DisplayText(tempText);
            }
        }
    }
}
