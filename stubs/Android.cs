// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and the Java side that it
// reaches: the player's activity with its ad SDKs, android.content.Intent and android.net.Uri. There is no
// Android here: the activity prints each call it receives and answers as the ad SDK and the share sheet do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;
        readonly object[] args;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);
        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        object Invoke(string method, object[] callArgs)
        {
            if (className != "activity")
            {
                // An intent keeps what it is given: setAction, setPackage, setType and putExtra's extras.
                values[method == "putExtra" ? (string)callArgs[0] : method] = callArgs[^1];
                return this;
            }
            Console.WriteLine($"Activity.{method}({string.Join(", ", callArgs)})");
            if (method == "GameVideo1")
            {
                // The rewarded video has been watched.
                UnitySendMessage("AdSuccessCallBack", callArgs[0]);
            }
            if (method == "Version" && Environment.GetEnvironmentVariable("ANDROID_CHANNEL") is string channel)
            {
                UnitySendMessage("SetVersion", channel);
            }
            if (method == "startActivity")
            {
                // The share sheet takes the focus from the player and gives it back when it closes.
                Player.Broadcast("OnApplicationFocus", false);
                Player.Broadcast("OnApplicationFocus", true);
            }
            return null;
        }

        static void UnitySendMessage(string method, object value) => GameObject.Find("AndroidObj").SendMessage(method, value);

        object Value(string key) => values.GetValueOrDefault(key);

        public override string ToString() => className switch
        {
            "android.net.Uri" => (string)args[0],
            "chooser" => $"chooser \"{args[1]}\" of {args[0]}",
            _ => $"Intent(action={Value("setAction")}, type={Value("setType")}, package={Value("setPackage")}, stream={Value("android.intent.extra.STREAM")}, text={Value("android.intent.extra.TEXT")})",
        };
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>UnityPlayer.currentActivity, or one of Intent's ACTION_ and EXTRA_ names.</summary>
        public T GetStatic<T>(string fieldName) => (T)(fieldName == "currentActivity"
            ? new AndroidJavaObject("activity")
            : (object)(fieldName.StartsWith("ACTION_") ? "android.intent.action." + fieldName[7..] : "android.intent.extra." + fieldName[6..]));

        /// <summary>Uri.parse(text), or Intent.createChooser(intent, title).</summary>
        public T CallStatic<T>(string methodName, params object[] args) => (T)(object)new AndroidJavaObject(methodName == "parse" ? "android.net.Uri" : "chooser", args);
    }
}
