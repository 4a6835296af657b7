// Stands in for Photon PUN's hidden PhotonHandler: delivers the server's callbacks a frame later, by name, to every active MonoBehaviour.
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

internal class PhotonHandler : UnityEngine.MonoBehaviour {
    private static PhotonHandler s_Instance;
    private static List<KeyValuePair<string, object[]>> s_Queue = new List<KeyValuePair<string, object[]>>();

    internal static void Send(string callback, params object[] args) {
        if (s_Instance == null) {
            GameObject go = new GameObject("PhotonHandler");
            DontDestroyOnLoad(go);
            s_Instance = go.AddComponent<PhotonHandler>();
        }
        s_Queue.Add(new KeyValuePair<string, object[]>(callback, args));
    }

    private void Update() {
        // Callbacks sent while delivering wait for the next frame, as answers from a server would.
        List<KeyValuePair<string, object[]>> batch = s_Queue;
        s_Queue = new List<KeyValuePair<string, object[]>>();
        foreach (KeyValuePair<string, object[]> message in batch) {
            foreach (UnityEngine.MonoBehaviour behaviour in FindObjectsOfType<UnityEngine.MonoBehaviour>()) {
                Call(behaviour, message.Key, message.Value, false);
            }
        }
    }

    private void OnDestroy() {
        if (s_Instance != this) return;
        s_Queue.Clear();
        PhotonNetwork.Disconnect();
    }

    // Calls the named method of any visibility, base classes' private ones included; one without
    // parameters is called without the arguments, as PUN allows.
    internal static bool Call(UnityEngine.MonoBehaviour target, string name, object[] args, bool rpcOnly) {
        MethodInfo method = Engine.Method(target.GetType(), name, args.Length) ?? Engine.Method(target.GetType(), name, 0);
        if (method == null || (rpcOnly && !method.IsDefined(typeof(PunRPC), true))) return false;
        try {
            method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
        } catch (TargetInvocationException e) {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }
}
