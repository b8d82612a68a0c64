// Stand-in for Fabric Answers' event object (outside code): it builds the Java event through the
// engine stand-in's Android bridge, which prints each call.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers.Internal
{
    public class AnswersEventInstanceJavaObject
    {
        public AndroidJavaObject javaObject;

        public AnswersEventInstanceJavaObject(string eventType, Dictionary<string, object> customAttributes, params string[] args)
        {
            javaObject = new AndroidJavaObject("com.crashlytics.android.answers." + eventType, args);
            foreach (var attribute in customAttributes)
                javaObject.Call("putCustomAttribute", attribute.Key, attribute.Value.ToString());
        }
    }
}
