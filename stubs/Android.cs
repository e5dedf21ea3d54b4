// Stand-in for the Android device that Unity's AndroidJavaClass and AndroidJavaObject reach: only what the
// game's toasts call. runOnUiThread runs the runnable, makeText makes a toast, and a toast's show prints it.
namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        public string className;
        public object[] args;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            this.args = args;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "runOnUiThread")
            {
                ((AndroidJavaRunnable)args[0])();
            }
            else if (methodName == "show")
            {
                Debug.Log("toast: " + ((AndroidJavaObject)this.args[0]).args[0]);
            }
        }

        // getApplicationContext: the activity's context.
        public T Call<T>(string methodName, params object[] args)
        {
            // Any method name gives a new context object here; Unity calls that Java method.
            return (T)(object)new AndroidJavaObject("android.content.Context");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        // currentActivity gives the activity; LENGTH_SHORT, an int, is 0 as on Android.
        public T GetStatic<T>(string fieldName)
        {
            return typeof(T) == typeof(int) ? default(T) : (T)(object)new AndroidJavaObject(fieldName);
        }

        // makeText(context, text, duration): a toast of that text.
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className, args[1]);
        }
    }
}
