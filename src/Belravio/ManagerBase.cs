/*
 * A generic singleton base: Initialize constructs T, runs its OnInitialize and registers it with
 * ManagersBehaviour. The lifecycle hooks do nothing unless a subclass overrides them.
 */
using UnityEngine;

namespace Belravio
{
    ///<summary>
    /// マネージャの基底クラス
    ///</summary>
    public abstract class ManagerBase<T> : CallbackObject where T : ManagerBase<T>, new()
    {
        public static T Instance;

        ///<summary>
        /// インスタンスをnewして初期化を実行する
        ///</summary>
        public static T Initialize()
        {
            // Each call creates a new instance and overwrites Instance.
            Instance = new T();
            Instance.init();
            return Instance;
        }

        protected virtual void init()
        {
            // OnInitialize runs before the object is registered with ManagersBehaviour, so setup
            // is finished before registration.
            this.OnInitialize();

            ManagersBehaviour.RegisterCallbackObject(this);
        }

        ///<summary>
        /// Initializeでセットアップを行うために継承する
        ///</summary>
        public virtual void OnInitialize()
        {
        }

        ///<summary>
        /// Pauseは実行しない
        ///</summary>
        public virtual void OnPause()
        {
        }

        ///<summary>
        /// Resumeは実行しない
        ///</summary>
        public virtual void OnResume()
        {
        }

        ///<summary>
        /// Quitは実行しない
        ///</summary>
        public virtual void OnQuit()
        {
        }
    }
}
