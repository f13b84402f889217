/*
 * Runs a rate-us panel made of three DialogButton objects. Each handler records the choice in
 * PlayerPrefs under "rateus" (3 for like it, 0 for the other two), tells senderObj to run
 * EnableButtons, and then deactivates this panel. For that reason, showRateUs must set senderObj
 * before any button is pressed.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class Rateus : MonoBehaviour {
    public GameObject senderObj;

    [DllImport("__Internal")]
    private static extern void sendMail(string subject);

    void Start ()
    {
        // GameObject.Find only returns active objects, so these three named buttons must be active
        // when this component starts.
        GameObject.Find("button_likeit").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(likeItButton_OnClickListener);
        GameObject.Find("button_notnow").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(notNowButton_OnClickListener);
        GameObject.Find("button_bug").GetComponent<DialogButton>().TouchDown_Click_Event += new System.Action<GameObject>(bugButton_OnClickListener);
    }

	public void showRateUs(GameObject sender_)
	{
		senderObj = sender_;
	}

    public void likeItButton_OnClickListener(GameObject sender)
    {
        PlayButtonSound();
        PlayerPrefs.SetInt("rateus", 3);
        PlayerPrefs.Save();
        PlayButtonSound();
            senderObj.SendMessage("EnableButtons", true);
        this.gameObject.SetActive(false);
    }
    public void notNowButton_OnClickListener(GameObject sender)
    {
        PlayButtonSound();
        senderObj.SendMessage("EnableButtons", true);
        PlayerPrefs.SetInt("rateus", 0);
        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
    }
    public void bugButton_OnClickListener(GameObject sender)
    {
        PlayButtonSound();
        senderObj.SendMessage("EnableButtons", true);
        PlayerPrefs.SetInt("rateus", 0);
        PlayerPrefs.Save();
        this.gameObject.SetActive(false);
    }
    private void PlayButtonSound()
    {
    }


}
