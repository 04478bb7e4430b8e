// Stands in for Android's Java bridge (AndroidJavaClass, AndroidJavaObject) and the Java side it
// reaches: every call is printed with its arguments, and an object printed as an argument shows
// the calls made on it. The activity's ShowAD stands in for the ad network (nothing is shown),
// its exit ends the app, and the public Pictures folder is <data folder>/Pictures.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<string, string> constants = new Dictionary<string, string>
        {
            ["ACTION_SEND"] = "android.intent.action.SEND",
            ["EXTRA_STREAM"] = "android.intent.extra.STREAM",
            ["EXTRA_TEXT"] = "android.intent.extra.TEXT",
            ["DIRECTORY_PICTURES"] = "Pictures",
        };

        readonly string name;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className) => name = className;

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        // Calls on an object return the object itself (as the intent's setters do), or as a
        // string what it stands for (a folder's path).
        public T Call<T>(string methodName, params object[] args)
        {
            string call = Format(methodName, args);
            calls.Add(call);
            Console.WriteLine(name + "." + call);
            if (methodName == "exit")
            {
                Host.exited = true;
            }
            return (T)(typeof(T) == typeof(string) ? name : (object)this);
        }

        public void CallStatic(string methodName, params object[] args) => CallStatic<object>(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            string call = name + "." + Format(methodName, args);
            Console.WriteLine(call);
            if (methodName == "getExternalStoragePublicDirectory")
            {
                call = Directory.CreateDirectory(Path.Combine(Host.dataFolder, (string)args[0])).FullName;
            }
            return (T)(object)new AndroidJavaObject(call);
        }

        public T GetStatic<T>(string fieldName) => (T)(fieldName == "currentActivity" ? new AndroidJavaObject(name + ".currentActivity") : (object)constants[fieldName]);

        public void Dispose()
        {
        }

        public override string ToString() => calls.Count == 0 ? name : name + "{" + string.Join(", ", calls) + "}";

        static string Format(string methodName, object[] args) =>
            methodName + "(" + string.Join(", ", args.Select(a => a is string[] list ? "[" + string.Join(", ", list) + "]" : a ?? "null")) + ")";
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
