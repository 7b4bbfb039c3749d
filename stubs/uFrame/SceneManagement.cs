// Stand-in for uFrame 1.x scene management (uFrame.Kernel): LoadSceneCommand / UnloadSceneCommand handled by SceneManagementService.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace uFrame.Kernel
{
    public interface ISceneSettings { }

    public class LoadSceneCommand
    {
        public string SceneName { get; set; }
        public ISceneSettings Settings { get; set; }
    }

    public class UnloadSceneCommand
    {
        public string SceneName { get; set; }
    }

    // Loads scenes additively by name (the host registers a builder per name in SceneManager.Builders)
    // and unloads them by name. Commands are carried out in order on the next Update, as Unity loads
    // scenes asynchronously.
    public class SceneManagementService : SystemServiceMonoBehavior
    {
        readonly Queue<Action> pending = new Queue<Action>();

        public ISceneSettings LastSettings { get; private set; }

        public override void Setup()
        {
            base.Setup();
            OnEvent<LoadSceneCommand>().Subscribe(new Observer<LoadSceneCommand>(cmd => pending.Enqueue(() => LoadScene(cmd))));
            OnEvent<UnloadSceneCommand>().Subscribe(new Observer<UnloadSceneCommand>(cmd => pending.Enqueue(() => UnloadScene(cmd.SceneName))));
        }

        void LoadScene(LoadSceneCommand cmd)
        {
            if (string.IsNullOrEmpty(cmd.SceneName)) return;
            LastSettings = cmd.Settings;
            SceneManager.LoadScene(cmd.SceneName, LoadSceneMode.Additive);
        }

        void UnloadScene(string name)
        {
            if (string.IsNullOrEmpty(name)) return;
            SceneManager.UnloadSceneAsync(name);
        }

        void Update()
        {
            while (pending.Count > 0) pending.Dequeue()();
        }

        class Observer<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            public Observer(Action<T> onNext) { this.onNext = onNext; }
            public void OnNext(T value) => onNext(value);
            public void OnError(Exception error) { }
            public void OnCompleted() { }
        }
    }
}
