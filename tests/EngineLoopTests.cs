using System.Collections;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class EngineLoopTests
    {
        private class Probe : MonoBehaviour
        {
            public Probe Other;
            public string Log = "";
            private void Awake() => Log += "A";
            private void Start() => Log += "S";
            private void Update() => Log += "U";
            private void OnDestroy() => Log += "D";
            public IEnumerator Wait()
            {
                Log += "1";
                yield return new WaitForSeconds(0.1f);
                Log += "2";
            }
        }

        [Fact]
        public void InstantiatedPrefabGetsMessagesAndRemappedReferences()
        {
            EngineHost.Reset();
            GameObject prefab = EngineHost.BuildAsset(() =>
            {
                GameObject root = new GameObject("Root");
                GameObject child = new GameObject("Child");
                child.transform.SetParent(root.transform);
                root.AddComponent<Probe>().Other = child.AddComponent<Probe>();
                return root;
            });
            Assert.Equal("", prefab.GetComponent<Probe>().Log);

            GameObject clone = Object.Instantiate(prefab);
            Probe probe = clone.GetComponent<Probe>();
            Assert.Same(clone.transform.GetChild(0).GetComponent<Probe>(), probe.Other);
            Assert.Equal("A", probe.Log);

            probe.StartCoroutine(probe.Wait());
            EngineHost.RunFrames(2);
            Assert.Equal("A1SUU", probe.Log);
            EngineHost.RunSeconds(0.2f);
            Assert.Contains("2", probe.Log);

            Object.Destroy(clone);
            Assert.True(clone);
            EngineHost.Frame();
            Assert.False(clone);
            Assert.EndsWith("D", probe.Log);
        }
    }
}
