// Stand-in for Unity's Addressables package: prefabs and assets that host/ registers by key and label
// (StandIn.RegisterPrefab, StandIn.RegisterAssets). Each operation completes on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    /// <summary>
    /// Only Task is offered here; Unity's handle also has Result, Status, IsDone and a Completed
    /// event.
    /// </summary>
    public struct AsyncOperationHandle<TObject>
    {
        internal AsyncOperationHandle(Task<TObject> task) => Task = task;

        public Task<TObject> Task { get; }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, Object[]> labels = new Dictionary<string, Object[]>();

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key) =>
            NextFrame(() => StandIn.Build(prefabs[(string)key]));

        public static AsyncOperationHandle<IList<TObject>> LoadAssetsAsync<TObject>(object key, Action<TObject> callback) =>
            NextFrame(() =>
            {
                IList<TObject> assets = labels[(string)key].OfType<TObject>().ToList();
                foreach (var asset in assets)
                    callback?.Invoke(asset);
                return assets;
            });

        static AsyncOperationHandle<T> NextFrame<T>(Func<T> operation)
        {
            var source = new TaskCompletionSource<T>();
            StandIn.nextFrame.Add(() => source.SetResult(operation()));
            return new AsyncOperationHandle<T>(source.Task);
        }
    }
}
