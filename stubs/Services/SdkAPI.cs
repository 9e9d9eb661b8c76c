// Stand-in for the channel game-center SDK's Java class (com.dorteza.gamecenter.sdk.offline.api.SdkAPI) that AldeniaSDK
// reaches through the Android bridge: it answers the package list from the server stand-in's folder and sends it to the
// named callback on the Aldenia object, as the native SDK sends a message, and so the nickname update, the game rank and
// the redeem code (a code the folder doesn't hold fails, and the callback gets an empty answer; a code gives its reward
// once to a user, this save, and fails after), and the rank a score beats; the user's id is read from the folder's
// users.example/user/getUid (none without it, as offline); the mail page writes a log line; its other calls do nothing.
using System.Collections;
using System.IO;
using UnityEngine;

namespace com.dorteza.gamecenter.sdk.offline.api
{
    public static class SdkAPI
    {
        const string PACKAGE_LIST_URL = "http://users.example:8100/bigbear/getPacksList/";
        const string UPDATE_USER_URL = "http://users.example:8100/user/updateUser";
        const string GAME_RANK_URL = "http://users.example:8100/bigbear/getAddRank/";
        const string CD_KEY_URL = "http://users.example:8100/bigbear/getCDKey/";
        const string BEAT_RATE_URL = "http://users.example:8100/bigbear/getRate";

        public static void getPacksListT(string callbackName)
        {
            AldeniaSDK sdk = Object.FindObjectOfType<AldeniaSDK>();
            sdk.StartCoroutine(Answer(sdk, callbackName, new WWW(PACKAGE_LIST_URL)));
        }

        public static void updateUserT(string nickname, string phone, string callbackName)
        {
            WWWForm form = new WWWForm();
            form.AddField("nickname", nickname);
            form.AddField("phone", phone);
            AldeniaSDK sdk = Object.FindObjectOfType<AldeniaSDK>();
            sdk.StartCoroutine(Answer(sdk, callbackName, new WWW(UPDATE_USER_URL, form)));
        }

        public static void getAddRankT(string type, string callbackName)
        {
            AldeniaSDK sdk = Object.FindObjectOfType<AldeniaSDK>();
            sdk.StartCoroutine(Answer(sdk, callbackName, new WWW(GAME_RANK_URL + type)));
        }

        public static void getCDKeyT(string cdKey, string callbackName)
        {
            AldeniaSDK sdk = Object.FindObjectOfType<AldeniaSDK>();
            sdk.StartCoroutine(AnswerOnce(sdk, callbackName, new WWW(CD_KEY_URL + cdKey), "SdkAPI.usedCDKey." + cdKey));
        }

        static IEnumerator AnswerOnce(AldeniaSDK sdk, string callbackName, WWW www, string usedKey)
        {
            yield return www;
            bool first = string.IsNullOrEmpty(www.error) && PlayerPrefs.GetInt(usedKey, 0) == 0;
            if (first) PlayerPrefs.SetInt(usedKey, 1);
            sdk.gameObject.SendMessage(callbackName, first ? www.text : "");
        }

        public static void getRateT(string score, string callbackName)
        {
            WWWForm form = new WWWForm();
            form.AddField("score", score);
            AldeniaSDK sdk = Object.FindObjectOfType<AldeniaSDK>();
            sdk.StartCoroutine(Answer(sdk, callbackName, new WWW(BEAT_RATE_URL, form)));
        }

        public static string getUid()
        {
            string file = Path.Combine(Engine.ServerFolder, "users.example", "user", "getUid");
            return File.Exists(file) ? File.ReadAllText(file).Trim() : null;
        }

        public static void getMailPage()
        {
            Debug.Log("SdkAPI: mail page not opened (no request leaves the machine)");
        }

        static IEnumerator Answer(AldeniaSDK sdk, string callbackName, WWW www)
        {
            yield return www;
            sdk.gameObject.SendMessage(callbackName, string.IsNullOrEmpty(www.error) ? www.text : "");
        }
    }
}
