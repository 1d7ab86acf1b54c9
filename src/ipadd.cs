using UnityEngine;
using UnityEngine.UI;
using System.Net;

public class ipadd : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Depends on a Canvas object with an IPAddr child holding a Text component.
        Text ipaddr = GameObject.Find("Canvas/IPAddr").GetComponent<Text>();
        ipaddr.text = "IP:" + GetIPAddr();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private string GetIPAddr()
    {
        // Blocks the calling thread until the external service answers, and the reply text is
        // shown exactly as received; when it cannot be reached, the address is left empty.
        using (WebClient wc = new WebClient())
        {
            string message = "";
            try
            {
                message = wc.DownloadString("http://icanhazip.com");
            }
            catch (WebException)
            {
            }
            return message;
        }
    }
}
