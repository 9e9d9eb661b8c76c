// Stand-in for the UserAgent SDK's privacy and user-agreement pages (UserAgent.UserJumpAPI): a log line instead of a web page.
using UnityEngine;

namespace UserAgent
{
    public static class UserJumpAPI
    {
        public static void jumpUserprivacyPage()
        {
            Debug.Log("UserJumpAPI: privacy page not opened (no request leaves the machine)");
        }

        public static void jumpUserServerPage()
        {
            Debug.Log("UserJumpAPI: user agreement page not opened (no request leaves the machine)");
        }
    }
}
