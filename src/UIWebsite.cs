/*
 * Button hook that opens the given URL with the platform's default handler.
 */
using UnityEngine;

public class UIWebsite : MonoBehaviour
{
    public void GoToLink(string website)
    {
        Application.OpenURL(website);
    }
}
