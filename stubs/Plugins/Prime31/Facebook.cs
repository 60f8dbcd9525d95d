// A plain stand-in for the Prime31 Facebook plugin (FacebookCombo, Facebook, FacebookManager) and
// its helpers (MonoBehaviourGUI, Utils), not the real thing: there is no Facebook here. It keeps
// what it was asked (init calls, the posts) so a run can show it; a post is kept, not sent, and
// its completion handler hears that it was taken, with no error.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    /// <summary>The base class of the plugin's sample screens; the game's subclasses need nothing more.</summary>
    public class MonoBehaviourGUI : MonoBehaviour { }

    public static class Utils
    {
        /// <summary>Logs the object through Debug.Log, with the contents of lists and dictionaries.</summary>
        public static void logObject(object obj) { Debug.Log(Format(obj)); }

        static string Format(object obj)
        {
            if (obj == null) return "null";
            if (obj is string) return (string)obj;
            var d = obj as IDictionary;
            if (d != null)
                return "{" + string.Join(", ", d.Keys.Cast<object>().Select(k => Format(k) + ": " + Format(d[k]))) + "}";
            var e = obj as IEnumerable;
            if (e != null) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
            return obj.ToString();
        }
    }

    public static class FacebookCombo
    {
        public static int initCount;
        public static void init() { initCount++; Debug.Log("FacebookCombo.init"); }
    }

    public class Facebook
    {
        /// <summary>One wall post the game asked for.</summary>
        public class Post
        {
            public string message, link, linkName, linkToImage, caption;
            public override string ToString() { return "\"" + message + "\" " + linkName + " <" + link + "> image <" + linkToImage + "> " + caption; }
        }

        static readonly Facebook shared = new Facebook();
        public static Facebook instance { get { return shared; } }

        /// <summary>Every post asked for, in order.</summary>
        public static List<Post> posts = new List<Post>();

        public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completionHandler)
        {
            var post = new Post { message = message, link = link, linkName = linkName, linkToImage = linkToImage, caption = caption };
            posts.Add(post);
            if (completionHandler != null) completionHandler(null, "post " + posts.Count + " taken: " + post);
        }
    }

    public static class FacebookManager
    {
#pragma warning disable CS0067 // raised by nothing: this build makes no graph requests
        public static event Action<object> graphRequestCompletedEvent;
#pragma warning restore CS0067
    }
}
