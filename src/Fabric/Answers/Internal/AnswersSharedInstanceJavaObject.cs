using UnityEngine;

namespace Fabric.Answers.Internal {
    /// <summary>
    /// The Java object used to interact with the com.crashlytics.android.answers.Answers Android
    /// SDK shared instance.  This was abstracted out to prevent from recreating a Java object every
    /// time a method is executed on the shared instance.  For more information on the Android
    /// shared instance see https://docs.fabric.io/android/answers/answers-events-triggers.html
    /// </summary>
    class AnswersSharedInstanceJavaObject {
        AndroidJavaObject javaObject;

        /// <summary>
        /// Looks up the Answers shared instance once and reuses it for every call; Android only.
        /// </summary>
        public AnswersSharedInstanceJavaObject() {
            var javaClass = new AndroidJavaClass("com.crashlytics.android.answers.Answers");
            javaObject = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        }

        /// <summary>
        /// methodName must match an Answers Java method that takes this event object.
        /// </summary>
        public void Log(string methodName, AnswersEventInstanceJavaObject eventInstance) {
            javaObject.Call(methodName, eventInstance.javaObject);
        }
    }
}
