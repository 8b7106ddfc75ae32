/*
 * Opens the device mail client with a prefilled support message. The subject is the selected
 * dropdown option, and the body is the typed text followed by the app version and device details.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailUs : MonoBehaviour {
	public Dropdown dropdown;
    public InputField inputF;
	string email, subject, body;

	public void SendEmail()
	{
        Debug.Log("Clicked Mail");
		email = "support@mail.example";
		subject =dropdown.options[dropdown.value].text;
		body = MyEscapeURL(inputF.text+"\n\n\n\n________" + "\n\nPlease Do Not Modify This" + "\n\nVersion: " + Application.version + "\n\nDevice Name: " + SystemInfo.deviceName + "\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\nResolution: " + Screen.currentResolution + "\n\nRAM: " + SystemInfo.systemMemorySize +"\n\n________");
		// The subject and the body both go through MyEscapeURL.
		Application.OpenURL("mailto:" + email + "?subject=" + MyEscapeURL(subject) + "&body=" + body);
	}

	string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	public void DropDownValueChanged()
	{
		subject =dropdown.options[dropdown.value].text;
		Debug.Log(subject);
	}
}
