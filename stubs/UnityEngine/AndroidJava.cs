// Stand-in for Unity's Android bridge (UnityEngine.AndroidJavaClass / AndroidJavaObject): there is no Java VM.
// A static call on a Java class runs the public static method of the same name and arity on the C# class of the
// same full name (stubs/Amanda, e.g. com.rentevio.amanda.reward.RewardsManager), with the arguments converted to
// its parameter types, and prints `[android] <javaclass>.<method>(<args>)`. The activity lookup and the reward-time
// query are not printed: the game asks them every frame (RewardCountDown, ProfileViewer).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class AndroidJavaObject {
		readonly string className;
		static readonly string[] quiet = { "GetActivity", "GetTimeNextReward" };

		public AndroidJavaObject (string className) { this.className = className; }

		public void CallStatic (string methodName, params object[] args) { Invoke (methodName, args); }

		public T CallStatic<T> (string methodName, params object[] args) {
			object r = Invoke (methodName, args);
			return r == null || r is T ? (T)r : (T)Convert.ChangeType (r, typeof (T), CultureInfo.InvariantCulture);
		}

		object Invoke (string methodName, object[] args) {
			args = args ?? new object[] { null };
			if (!quiet.Contains (methodName))
				Engine.Print ("[android] " + className + "." + methodName + "(" + string.Join (", ", args.Select (Show)) + ")");
			Type type = typeof (AndroidJavaObject).Assembly.GetType (className);
			if (type == null) throw new Exception ("java.lang.ClassNotFoundException: " + className);
			MethodInfo m = type.GetMethods (BindingFlags.Public | BindingFlags.Static)
				.FirstOrDefault (x => x.Name == methodName && x.GetParameters ().Length == args.Length);
			if (m == null) throw new Exception ("java.lang.NoSuchMethodError: " + className + "." + methodName);
			ParameterInfo[] ps = m.GetParameters ();
			object[] call = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
				call[i] = args[i] == null || ps[i].ParameterType.IsInstanceOfType (args[i]) ? args[i]
					: Convert.ChangeType (args[i], ps[i].ParameterType, CultureInfo.InvariantCulture);
			return m.Invoke (null, call);
		}

		static string Show (object a) {
			if (a == null) return "null";
			if (a is string) return "\"" + a + "\"";
			if (a is bool) return (bool)a ? "true" : "false";
			if (a is AndroidJavaObject) return "<" + ((AndroidJavaObject)a).className.Split ('.').Last () + ">";
			return Convert.ToString (a, CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}
}
