using System.Collections.Generic;
using Fabric.Answers.Internal;

/// <summary>
/// Sends events to Fabric Answers through its shared instance, which is looked up once.
/// </summary>
public static class NAnalytic
{
    static AnswersSharedInstanceJavaObject answers;

    public static void SendEventCustom(string eventName, string value)
    {
        if (answers == null)
        {
            answers = new AnswersSharedInstanceJavaObject();
        }
        var attributes = new Dictionary<string, object> { { "value", value } };
        answers.Log("logCustom", new AnswersEventInstanceJavaObject("CustomEvent", attributes, eventName));
    }
}
