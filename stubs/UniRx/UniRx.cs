// Stand-in for the UniRx library: subjects, the observable factories and operators the scripts use,
// all run on the engine's frame loop (no other thread).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

// UniRx predates System.IObservable; declared here in the global namespace it wins in every file.
public interface IObservable<T> : System.IObservable<T>
{
}

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    public interface ISubject<T> : IObserver<T>, IObservable<T>
    {
    }

    public class Subject<T> : ISubject<T>
    {
        private readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        private bool stopped;
        private Exception error;

        public void OnNext(T value)
        {
            if (!stopped)
            {
                foreach (IObserver<T> observer in observers.ToArray())
                {
                    observer.OnNext(value);
                }
            }
        }

        /// <summary>
        /// A null error counts as completion here, because Finish checks error for null, whereas
        /// UniRx's Subject throws ArgumentNullException for a null error.
        /// </summary>
        public void OnError(Exception e)
        {
            Stop(e);
        }

        public void OnCompleted()
        {
            Stop(null);
        }

        private void Stop(Exception e)
        {
            if (stopped)
            {
                return;
            }
            stopped = true;
            error = e;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> observer in current)
            {
                Finish(observer);
            }
        }

        private void Finish(IObserver<T> observer)
        {
            if (error != null)
            {
                observer.OnError(error);
            }
            else
            {
                observer.OnCompleted();
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (stopped)
            {
                Finish(observer);
                return Disposable.Empty;
            }
            observers.Add(observer);
            return Disposable.Create(() => observers.Remove(observer));
        }
    }

    public sealed class CompositeDisposable : IDisposable
    {
        private readonly List<IDisposable> items = new List<IDisposable>();
        private bool disposed;

        /// <summary>
        /// A null item is accepted here, and a later Clear then fails when it disposes it, whereas
        /// UniRx's CompositeDisposable throws ArgumentNullException at Add.
        /// </summary>
        public void Add(IDisposable item)
        {
            if (disposed)
            {
                item.Dispose();
                return;
            }
            items.Add(item);
        }

        public void Clear()
        {
            IDisposable[] current = items.ToArray();
            items.Clear();
            foreach (IDisposable item in current)
            {
                item.Dispose();
            }
        }

        public void Dispose()
        {
            disposed = true;
            Clear();
        }
    }

    internal static class Disposable
    {
        public static readonly IDisposable Empty = Create(() => { });

        public static IDisposable Create(Action dispose)
        {
            return new AnonymousDisposable(dispose);
        }

        private sealed class AnonymousDisposable : IDisposable
        {
            private Action dispose;

            public AnonymousDisposable(Action dispose)
            {
                this.dispose = dispose;
            }

            public void Dispose()
            {
                Action action = dispose;
                dispose = null;
                action?.Invoke();
            }
        }
    }

    // An observer that stops for good on completion, error or Dispose, and then detaches from its source.
    internal sealed class AnonymousObserver<T> : IObserver<T>, IDisposable
    {
        private readonly Action<T> onNext;
        private readonly Action<Exception> onError;
        private readonly Action onCompleted;
        private IDisposable upstream;
        private bool stopped;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext;
            this.onError = onError;
            this.onCompleted = onCompleted;
        }

        public IDisposable SubscribeTo(System.IObservable<T> source)
        {
            IDisposable subscription = source.Subscribe(this);
            if (stopped)
            {
                subscription.Dispose();
            }
            else
            {
                upstream = subscription;
            }
            return this;
        }

        public void OnNext(T value)
        {
            if (!stopped)
            {
                onNext(value);
            }
        }

        public void OnError(Exception e)
        {
            if (!stopped)
            {
                Dispose();
                onError(e);
            }
        }

        public void OnCompleted()
        {
            if (!stopped)
            {
                Dispose();
                onCompleted();
            }
        }

        public void Dispose()
        {
            stopped = true;
            IDisposable subscription = upstream;
            upstream = null;
            subscription?.Dispose();
        }
    }

    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        private readonly Func<IObserver<T>, IDisposable> subscribe;

        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            this.subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return subscribe(observer);
        }
    }

    // Hidden object whose Update runs the scheduled steps; made again when EngineHost.Reset destroyed it.
    internal sealed class MainThreadDispatcher : MonoBehaviour
    {
        private static MainThreadDispatcher instance;
        private readonly List<Func<bool>> steps = new List<Func<bool>>();

        private static MainThreadDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject go = new GameObject("MainThreadDispatcher");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MainThreadDispatcher>();
                }
                return instance;
            }
        }

        // A predicate that turns true in the Update of the count-th frame after this one (or after now,
        // between frames); frames are told apart by the simulated clock.
        public static Func<bool> AfterFrames(int count)
        {
            float last = Time.realtimeSinceStartup;
            return () =>
            {
                if (Time.realtimeSinceStartup > last)
                {
                    last = Time.realtimeSinceStartup;
                    count--;
                }
                return count <= 0;
            };
        }

        // step runs once an Update until it answers true.
        public static void Schedule(Func<bool> step)
        {
            Instance.steps.Add(step);
        }

        public static void Run(IEnumerator routine)
        {
            Instance.StartCoroutine(routine);
        }

        private void Update()
        {
            foreach (Func<bool> step in steps.ToArray())
            {
                bool done = true;
                try
                {
                    done = step();
                }
                finally
                {
                    if (done)
                    {
                        steps.Remove(step);
                    }
                }
            }
        }
    }

    public static class Observable
    {
        internal static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        internal static IDisposable Subscribe<T>(System.IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            return new AnonymousObserver<T>(onNext, onError, onCompleted).SubscribeTo(source);
        }

        public static IObservable<T> FromEvent<T>(Action<Action<T>> addHandler, Action<Action<T>> removeHandler)
        {
            return FromEvent<Action<T>, T>(h => h, addHandler, removeHandler);
        }

        public static IObservable<TEventArgs> FromEvent<TDelegate, TEventArgs>(Func<Action<TEventArgs>, TDelegate> conversion, Action<TDelegate> addHandler, Action<TDelegate> removeHandler)
        {
            return Create<TEventArgs>(observer =>
            {
                TDelegate handler = conversion(observer.OnNext);
                addHandler(handler);
                return Disposable.Create(() => removeHandler(handler));
            });
        }

        // Emits 0 once dueTime of game time (Time.time) has passed, then completes.
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Create<long>(observer =>
            {
                float end = Time.time + (float)dueTime.TotalSeconds;
                return ScheduleOnce(() => Time.time >= end, observer);
            });
        }

        // Emits 0 in the Update of the dueTimeFrameCount-th frame from now, then completes.
        public static IObservable<long> TimerFrame(int dueTimeFrameCount)
        {
            return Create<long>(observer =>
            {
                return ScheduleOnce(MainThreadDispatcher.AfterFrames(dueTimeFrameCount), observer);
            });
        }

        private static IDisposable ScheduleOnce(Func<bool> due, IObserver<long> observer)
        {
            bool disposed = false;
            ScheduleOnce(due, () => disposed, () =>
            {
                observer.OnNext(0);
                observer.OnCompleted();
            });
            return Disposable.Create(() => disposed = true);
        }

        // Runs action in the first Update where due() holds, unless cancelled() holds first.
        private static void ScheduleOnce(Func<bool> due, Func<bool> cancelled, Action action)
        {
            MainThreadDispatcher.Schedule(() =>
            {
                if (cancelled())
                {
                    return true;
                }
                if (!due())
                {
                    return false;
                }
                action();
                return true;
            });
        }

        // Runs the coroutine on the dispatcher; emits Unit when it ends, then completes.
        public static IObservable<Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return Create<Unit>(observer =>
            {
                bool[] disposed = { false };
                MainThreadDispatcher.Run(Wrap(coroutine(), observer, disposed));
                return Disposable.Create(() => disposed[0] = true);
            });
        }

        private static IEnumerator Wrap(IEnumerator routine, IObserver<Unit> observer, bool[] disposed)
        {
            while (!disposed[0] && routine.MoveNext())
            {
                yield return routine.Current;
            }
            if (!disposed[0])
            {
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return Subscribe(source, onNext, e => ExceptionDispatchInfo.Capture(e).Throw(), () => { });
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(observer => Subscribe(source, value =>
            {
                if (predicate(value))
                {
                    observer.OnNext(value);
                }
            }, observer.OnError, observer.OnCompleted));
        }

        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return Create<T>(observer =>
            {
                bool done = false;
                return Subscribe(source, value =>
                {
                    if (!done)
                    {
                        done = true;
                        observer.OnNext(value);
                        observer.OnCompleted();
                    }
                }, observer.OnError, () =>
                {
                    if (!done)
                    {
                        observer.OnError(new InvalidOperationException("sequence is empty"));
                    }
                });
            });
        }

        // Passes a value, then drops the values that come within dueTime (game time) of it.
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return Create<T>(observer =>
            {
                float open = float.NegativeInfinity;
                return Subscribe(source, value =>
                {
                    if (Time.time >= open)
                    {
                        open = Time.time + (float)dueTime.TotalSeconds;
                        observer.OnNext(value);
                    }
                }, observer.OnError, observer.OnCompleted);
            });
        }

        // Delivers each notification in the next frame's Update.
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source)
        {
            return Create<T>(observer =>
            {
                bool[] disposed = { false };
                Action<Action> post = action => ScheduleOnce(MainThreadDispatcher.AfterFrames(1), () => disposed[0], action);
                IDisposable subscription = Subscribe(source, value => post(() => observer.OnNext(value)),
                    e => post(() => observer.OnError(e)), () => post(observer.OnCompleted));
                return Disposable.Create(() =>
                {
                    disposed[0] = true;
                    subscription.Dispose();
                });
            });
        }

        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }

        // Disposes when the component's GameObject is destroyed.
        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            if (component == null)
            {
                disposable.Dispose();
                return disposable;
            }
            component.OnDestroyAsObservable().Subscribe(_ => disposable.Dispose());
            return disposable;
        }

        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return Create<Unit>(observer =>
            {
                UnityEngine.Events.UnityAction handler = () => observer.OnNext(Unit.Default);
                button.onClick.AddListener(handler);
                return Disposable.Create(() => button.onClick.RemoveListener(handler));
            });
        }
    }
}

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        // Emits once when the component's GameObject is destroyed (at once if it already is), then completes.
        public static IObservable<Unit> OnDestroyAsObservable(this Component component)
        {
            if (component == null)
            {
                return Observable.Create<Unit>(observer =>
                {
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                    return Disposable.Empty;
                });
            }
            ObservableDestroyTrigger trigger = component.GetComponent<ObservableDestroyTrigger>();
            if (trigger == null)
            {
                trigger = component.gameObject.AddComponent<ObservableDestroyTrigger>();
            }
            return trigger.OnDestroyed;
        }
    }

    internal sealed class ObservableDestroyTrigger : MonoBehaviour
    {
        [NonSerialized]
        private Subject<Unit> onDestroyed;

        /// <summary>
        /// A subscriber that arrives after OnDestroy has run gets only completion from the stopped
        /// subject, with no Unit, whereas UniRx's trigger answers such a late subscriber with one
        /// Unit and then completes.
        /// </summary>
        public Subject<Unit> OnDestroyed
        {
            get { return onDestroyed ?? (onDestroyed = new Subject<Unit>()); }
        }

        private void OnDestroy()
        {
            OnDestroyed.OnNext(Unit.Default);
            OnDestroyed.OnCompleted();
        }
    }
}
