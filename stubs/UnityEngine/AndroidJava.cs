// Stand-in for UnityEngine's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy, AndroidJavaRunnable); the Java side is FenvaDex.JavaSide.
using System.Reflection;
using FenvaDex.JavaSide;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject
    {
        // The Java-side object this handle stands for; a plain field holder when no stand-in answers its class.
        internal readonly JavaObject peer;

        // The objects the project makes (ad DTOs and their image size) only keep the fields set on them.
        public AndroidJavaObject(string className, params object[] args) : this(new JavaObject())
        {
        }

        internal AndroidJavaObject(JavaObject peer)
        {
            this.peer = peer;
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        /// <summary>
        /// A runnable argument is run here, as runOnUiThread would; the rest goes to the Java side.
        /// Anything it does not answer comes back as default(T).
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            foreach (var arg in args)
            {
                if (arg is AndroidJavaRunnable runnable) runnable();
            }

            var result = peer.Call(methodName, args);
            if (result is JavaObject javaObject) result = new AndroidJavaObject(javaObject);
            return result is T value ? value : default(T);
        }

        public T Get<T>(string fieldName)
        {
            return peer.Fields.TryGetValue(fieldName, out var value) && value is T t ? t : default(T);
        }

        public void Set<T>(string fieldName, T val)
        {
            peer.Fields[fieldName] = val;
        }
    }

    /// <summary>
    /// The static side of a Java class: its static fields and static methods.
    /// </summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(JavaClasses.Static(className))
        {
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Call<T>(methodName, args);
        }

        public T GetStatic<T>(string fieldName)
        {
            return Get<T>(fieldName);
        }
    }

    /// <summary>
    /// A C# object handed to Java as an implementation of javaInterface.
    /// </summary>
    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }

        /// <summary>
        /// How the Java side calls back: the C# method of that name and arity on the proxy subclass.
        /// </summary>
        public virtual object Invoke(string methodName, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (var method in GetType().GetMethods(flags))
            {
                if (method.Name == methodName && method.GetParameters().Length == args.Length)
                    return method.Invoke(this, args);
            }
            return null;
        }
    }
}
