using UnityEngine;
using System.Collections.Generic;

public struct UniWebViewMessage{
    /// <summary>
    /// The raw message received from webview, before any parsing.
    /// </summary>
    /// <value>The raw message.</value>
    public string rawMessage {
        get;
        private set;
    }


    /// <summary>
    /// The parsed scheme of webview message.
    /// </summary>
    /// <value>The scheme.</value>
    public string scheme {
        get;
        private set;
    }

    /// <summary>
    /// The parsed path of webview message.
    /// </summary>
    /// <value>The path.</value>
    public string path {
        get;
        private set;
    }

    /// <summary>
    /// The dictionary which holds all the arguments in webview message.
    /// </summary>
    /// <value>The arguments.</value>
    public Dictionary<string, string> args {
        get;
        private set;
    }

    public UniWebViewMessage(string rawMessage) {
        this.rawMessage = rawMessage;

        // Everything before the first "://" becomes the scheme; with no separator, scheme, path
        // and args stay null.
        string[] split = rawMessage.Split(new string[]{"://"}, System.StringSplitOptions.None);
        if (split.Length >= 2) {
            this.scheme = split[0];
            string left = string.Empty;

            for (int i = 1; i < split.Length; i++) {
                left += split[i];
            }

            string[] path = left.Split ("?" [0]);
            this.path = path [0].TrimEnd (new char[]{ '/' });
            this.args = new Dictionary<string, string>();
            if (path.Length > 1) {
                foreach (string pair in path[1].Split("&"[0])) {
                    // Pairs without '=' are skipped and a repeated key keeps its last value. Only
                    // the text between the first and second '=' is kept, and only values are
                    // unescaped, not keys.
                    string[] keyValuePair = pair.Split ("=" [0]);
                    if (keyValuePair.Length > 1) {
                        this.args [keyValuePair [0]] = WWW.UnEscapeURL (keyValuePair [1]);
                    }
                }
            }
        } else {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }
}
