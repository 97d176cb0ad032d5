/*
 * Shows one saved account in the account list and handles clicks on it. A left click opens the
 * account's channels through GameController, using a URL built from the stored server info. A
 * right click shows the logout prompt and marks this account as the one Delete removes.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ManageUser : MonoBehaviour, IPointerClickHandler
{
	private USERDATA userdata;
	[SerializeField] private Text nickname_text;
	[SerializeField] private Text Url_txt;
	[SerializeField] private Text userName_text;
	[SerializeField] private Text CreationData;

	public void Init(USERDATA userdata)
	{
		// Button listeners are cleared because clicks are handled through OnPointerClick.
		GetComponent<Button>().onClick.RemoveAllListeners();
		this.userdata = userdata;
        nickname_text.text = userdata.user_info.nickName;
		Url_txt.text = "URL : " +userdata.server_info.url;
		userName_text.text = "Username : " +userdata.user_info.username;
		CreationData.text = "Created at "+ System.Environment.NewLine + userdata.server_info.time_now;
	}

	public void OnPointerClick(PointerEventData eventData)
    {
		if(eventData.button == PointerEventData.InputButton.Left)
        {
            GameController.Instance.GetChannels(userdata.user_info.username, CreateURL());
		}	
		else if(eventData.button == PointerEventData.InputButton.Right)
        {
            GameController.Instance.logout.SetActive(true);
            GameController.Instance.currentDeleteUser = userdata.user_info.username;
        }
    }

    string CreateURL()
    {
        if (userdata.server_info.server_protocol == "http")
            return "http://" + userdata.server_info.url + ":" + userdata.server_info.port;
        else
            return "https://" + userdata.server_info.url + ":" + userdata.server_info.port;
    }
}
