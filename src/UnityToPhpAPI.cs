/*
 * Talks to a web API over HTTP and shows each request's progress on optional status images: yellow
 * while pending, then green or red. Public UI methods read InputFields and start the GetData,
 * PostData, PutData or PostLeaderboard coroutines, which run a worker through CoroutineWithData
 * and log its result. Each worker ends by yielding a string: 'fail', 'success' or the response
 * text. Start must run before these requests, because it turns the relative path fields into full
 * URLs. CreateToken and CompareToken compute and check HMAC-SHA256 tokens keyed with apiKey.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class UnityToPhpAPI : MonoBehaviour
{
    /// <summary>
    /// Set to the latest instance in Awake; UnityToPhpAPI_ExampleUI reaches the component through
    /// it.
    /// </summary>
    public static UnityToPhpAPI utp;

    public Image connectImage;
    public Image getDataImage;
    public Image setDataImage;
    public Image setLeaderboardImage;
    public InputField loginText;
    public InputField passwordText;

    public InputField getDataURL;
    public InputField setDataURL;
    public InputField putDataURL;
    public InputField putDatajson;
    public InputField nameDataToSet;
    public InputField valueDataToSet;
    public Text getDataResultValue;
    public InputField valueCountry;
    public InputField valueNB;
    public InputField valueStart;
    public InputField valueGame;

    /// <summary>
    /// Secret key that CompareToken uses when it recomputes a token.
    /// </summary>
    public string apiKey = "YOUR_API_KEY";

    public string _DatabaseURL = "https://dev.api.example/";  // default

    public string _PostProfilURL = "tokaido/api/profil/";  // default

    public string _GetProfilURL = "tokaido/api/profil/";  // default

    public string _PutProfilURL = "tokaido/api/profil/";    // default

    public string _PostLeaderboardURL = "tokaido/api/lb/"; // default

    private void Awake()
    {
        utp = this;
    }

    private void Start()
    {
        // Runs once, so requests started before Start still use the bare relative paths, and
        // repeating these lines would add the base twice.
        _PostProfilURL = _DatabaseURL + _PostProfilURL;
        _GetProfilURL = _DatabaseURL + _GetProfilURL;
        _PutProfilURL = _DatabaseURL + _PutProfilURL;
        _PostLeaderboardURL = _DatabaseURL + _PostLeaderboardURL;
    }

    public IEnumerator GetData(string dataURL)
    {
        CoroutineWithData cd = new CoroutineWithData(this, DownloadData(dataURL));
        // Waits for the worker to finish before logging; dataURL is only the relative part,
        // because DownloadData adds the profile prefix.
        yield return cd.coroutine;
        Debug.Log("Client asking to get '" + dataURL + "'. Download result is : " + cd.result);
    }

    public IEnumerator PostData(string dataURL, string nameData, string valueData)
    {
        CoroutineWithData cd = new CoroutineWithData(this, UploadData(dataURL, nameData, valueData));
        yield return cd.coroutine;
        Debug.Log("Client asking to set '" + nameData + "' with value '" + valueData + "'. Upload result is : " + cd.result);
    }

    public IEnumerator PutData(string url, string myData)
    {
        CoroutineWithData cd = new CoroutineWithData(this, ModifyData(url, myData));
        yield return cd.coroutine;
        Debug.Log("Client asking to modify '" + myData + "'. Upload result is : " + cd.result);
    }

    public IEnumerator PostLeaderboard(string url, string country, string nb, string start, string game)
    {
        CoroutineWithData cd = new CoroutineWithData(this, UploadLeaderboard(url, country, nb, start, game));
        yield return cd.coroutine;
        Debug.Log("Client asking to '" + game + "' leaderboard. Country: " + country + ". " + nb + " résultats en partant de " + start + ". Upload result is : " + cd.result);
    }

    IEnumerator ReachURL(string url)
    {
        // Plain GET; success depends only on whether WWW reported an error.
        WWW target = new WWW(url);
        yield return target;

        if (string.IsNullOrEmpty(target.error))
        {
            Debug.Log("URL reached!");
            yield return "success";
        }
        else
        {
            Debug.Log("URL can't be reached!");
            yield return "fail";
        }
    }

    IEnumerator ConnectToDatabase_Secure()
    {
        // The credentials go as form fields in a POST to the base URL itself, not to one of the
        // API paths.
        WWWForm form = new WWWForm();
        form.AddField("login", loginText.text);
        form.AddField("password", passwordText.text);

        SetConnectImageColor(Color.yellow);
        // The password is masked in the log, but the login is printed as typed.
        Debug.Log("Connexion: login> " + loginText.text + ", password> *** ...");
        WWW w = new WWW(_DatabaseURL, form);
        yield return w;
        if (string.IsNullOrEmpty(w.error))
        {
            SetConnectImageColor(Color.green);
            yield return "success";
        }
        else
        {
            SetConnectImageColor(Color.red);
            Debug.Log(w.error);
            yield return "fail";
        }
    }

    IEnumerator DownloadData(string url)
    {
        WWW target = new WWW(_GetProfilURL + url);

        SetGetDataImageColor(Color.yellow);
        yield return target;

        if (string.IsNullOrEmpty(target.error))
        {
            SetGetDataImageColor(Color.green);
            // getDataResultValue is used without a null check, unlike the status images, so it
            // must be assigned.
            getDataResultValue.text = target.text;
            yield return target.text;
        }
        else
        {
            SetGetDataImageColor(Color.red);
            getDataResultValue.text = "WWW ERROR: " + target.error;
            yield return "fail";
        }
    }

    IEnumerator UploadData(string url, string dataName, string dataValue)
    {
        WWWForm form = new WWWForm();
        // Sends one field whose name and value both come from the caller; passing a form makes WWW
        // send a POST.
        form.AddField(dataName, dataValue);
        WWW target = new WWW(_PostProfilURL + url, form);

        SetSetDataImageColor(Color.yellow);
        yield return target;

        if (string.IsNullOrEmpty(target.error))
        {
            SetSetDataImageColor(Color.green);
            Debug.Log("Upload data: " + dataName + " == " + dataValue + ", succeed!");
            yield return target.text;
        }
        else
        {
            SetSetDataImageColor(Color.red);
            Debug.Log("Upload data: " + dataName + " == " + dataValue + ", failed!");
            yield return "fail";
        }
    }

    IEnumerator ModifyData(string url, string myJsonData)
    {
        // Unlike the other workers, this one uses the URL as given, and PutDataFromUrl supplies
        // the prefix. The using block disposes the request once the coroutine leaves it.
        using (UnityWebRequest request = UnityWebRequest.Put(url, myJsonData))
        {
            // The body is the caller's raw JSON text, and this header tells the server how to
            // parse it.
            request.SetRequestHeader("Content-Type", "application/json");

            yield return request.Send();

            // Both connection failures and HTTP error statuses count as 'fail'.
            if (request.isNetworkError || request.isHttpError)
            {
                Debug.Log(request.error);
                yield return "fail";
            }
            else
            {
                yield return "success";
            }
        }
    }

    IEnumerator DeleteData(string url, string dataName)
    {
        yield return null;
    }

    IEnumerator UploadLeaderboard(string url, string country, string nb, string start, string game)
    {
        WWWForm form = new WWWForm();
        form.AddField("country", country);
        form.AddField("nb", nb);
        form.AddField("start", start);
        form.AddField("game", game);
        // Posts to the already-prefixed leaderboard URL; all four values are sent exactly as the
        // strings typed.
        WWW target = new WWW(_PostLeaderboardURL, form);

        SetSetLeaderboardImageColor(Color.yellow);
        yield return target;

        if (string.IsNullOrEmpty(target.error))
        {
            SetSetLeaderboardImageColor(Color.green);
            yield return target.text;
        }
        else
        {
            SetSetLeaderboardImageColor(Color.red);
            yield return "fail";
        }
    }

    // UI ///
    public void CheckDatabaseConnexion()
    {
        StartCoroutine(ConnectToDatabase_Secure());
    }

    /// <summary>
    /// This setter and the three below do nothing when their Image is unassigned, so the status
    /// images are optional.
    /// </summary>
    public void SetConnectImageColor(Color c)
    {
        if (connectImage)
        {
            connectImage.color = c;
        }
    }
    public void SetGetDataImageColor(Color c)
    {
        if (getDataImage)
        {
            getDataImage.color = c;
        }
    }
    public void SetSetDataImageColor(Color c)
    {
        if (setDataImage)
        {
            setDataImage.color = c;
        }
    }
    public void SetSetLeaderboardImageColor(Color c)
    {
        if (setLeaderboardImage)
        {
            setLeaderboardImage.color = c;
        }
    }

    public void GetDataFromUrl()
    {
        StartCoroutine(GetData(getDataURL.text));
    }

    public void PostDataFromUrl()
    {
        StartCoroutine(PostData(setDataURL.text, nameDataToSet.text, valueDataToSet.text));
    }
    public void PutDataFromUrl()
    {
        // The profile prefix is added here because ModifyData does not add one.
        StartCoroutine(PutData(_PutProfilURL + putDataURL.text, putDatajson.text));
    }

    public void PostLeaderboardFromUrl()
    {
        StartCoroutine(PostLeaderboard(_PostLeaderboardURL, valueCountry.text, valueNB.text, valueStart.text, valueGame.text));
    }

    /// <summary>
    /// Computes a HMAC-SHA256 authorization token based on a private key and an message to validate users.
    /// </summary>
    /// <param name="message"> What you want to validate: here the name of resource (URI or other) </param>
    /// <param name="secretkey"> Here it is your authentification key</param>
    string CreateToken(string message, string secretkey)
    {

        // A null key is treated as empty instead of failing in GetBytes.
        secretkey = secretkey ?? string.Empty;

        var encoding = new System.Text.UTF8Encoding();
        byte[] keyByte = encoding.GetBytes(secretkey);
        byte[] messageBytes = encoding.GetBytes(message);
        // Key and message are both UTF-8 encoded; the 32-byte SHA-256 digest becomes a
        // 44-character Base64 string ending in one '=' of padding.
        using (var hmacsha256 = new System.Security.Cryptography.HMACSHA256(keyByte))
        {
            byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
            return Convert.ToBase64String(hashmessage);
        }
    }

    /// <summary>
    /// Returns true is token is right
    /// </summary>
    bool CompareToken(string token, string tokenInterne)
    {
        // Recomputes the expected token from tokenInterne with apiKey, then compares it using
        // exact, case-sensitive string equality.
        string s = CreateToken(tokenInterne, apiKey);
        if (token == s)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
