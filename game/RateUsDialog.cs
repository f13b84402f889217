/*
 * Draws a modal rate-us prompt with Unity's immediate-mode GUI: a full-screen translucent
 * backdrop, a centred dialog texture and two image-only buttons. The class is not a MonoBehaviour,
 * so its owner must call OnGUI from its own OnGUI and toggle isShown through Show and Hide. Clicks
 * are reported only through the two events.
 */
using UnityEngine;

// This class provides a reusable dialog box that can appear on top of the current
// window when needed.
public class RateUsDialog
{
    GUISkin button_sure;
    GUISkin button_notNow;

    Texture2D dialog;
    Texture2D bg_transparent;
    public bool isShown = false;

    private Rect rect;
//-----------------------------------------------------------------
// Bringup

public RateUsDialog()
	{
        // Create the dialog box

        dialog = (Texture2D)Resources.Load("Dialogs/Dialog_Rateus", typeof(Texture2D));
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));

        button_sure = (GUISkin)Resources.Load("GUISkins/RateUs/Button_Sure", typeof(GUISkin));
        button_notNow = (GUISkin)Resources.Load("GUISkins/RateUs/Button_NotNow", typeof(GUISkin));


        // The rectangle is computed once, so a later screen-size change does not move it. It is
        // centred using half the screen minus half the size from Utils.getX/getY; for example, a
        // 1024-wide screen and a returned width of 600 give x = 212.
        rect = new Rect(((Screen.width / 2) - (Utils.getX(dialog.width) / 2)), ((Screen.height / 2) - (Utils.getY(dialog.height) / 2)), Utils.getX(dialog.width), Utils.getY(dialog.height));
	}

    public delegate void OnClickEvent();
    public event OnClickEvent RateUs_Button_Sure_OnClick;
    public event OnClickEvent RateUs_Button_Later_OnClick;

    public void Show()
    {
        isShown = true;
    }

    public void Hide()
    {
        isShown = false;
    }

    public void OnGUI()
    {
        if (isShown == true)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            GUI.DrawTexture(rect, dialog);

            GUI.skin = button_sure;
            // The button positions are fixed offsets passed through Utils.getX/getY and are
            // measured from the screen corner, not from rect. Each button is sized from its skin's
            // active background texture.
            if (GUI.Button(new Rect(Utils.getX(210), Utils.getY(305), Utils.getX(button_sure.button.active.background.width), Utils.getY(button_sure.button.active.background.height)), string.Empty))
            {
                RateUs_Button_Sure_OnClick();
            }

            GUI.skin = button_notNow;
            if (GUI.Button(new Rect(Utils.getX(450), Utils.getY(305), Utils.getX(button_notNow.button.active.background.width), Utils.getY(button_notNow.button.active.background.height)), string.Empty))
            {
                RateUs_Button_Later_OnClick();
            }
        }
    }
}
