// Stand-in for UniRx (not UniRx itself): subjects, reactive properties, the operators the game
// calls, and timers that fire inside the engine stand-in's frame loop on its game clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }

    sealed class Disposable : IDisposable
    {
        Action onDispose;
        public Disposable(Action onDispose) { this.onDispose = onDispose; }
        public void Dispose() { var a = onDispose; onDispose = null; if (a != null) a(); }
    }

    sealed class Observer<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        readonly Action onCompleted;
        public Observer(Action<T> onNext, Action onCompleted = null) { this.onNext = onNext; this.onCompleted = onCompleted; }
        public void OnNext(T value) { onNext(value); }
        public void OnError(Exception error) { throw error; }
        public void OnCompleted() { if (onCompleted != null) onCompleted(); }
    }

    sealed class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }
        public IDisposable Subscribe(IObserver<T> observer) { return subscribe(observer); }
    }

    public class Subject<T> : IObservable<T>, IObserver<T>
    {
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();

        public void OnNext(T value) { foreach (var o in observers.ToArray()) o.OnNext(value); }
        public void OnError(Exception error) { foreach (var o in observers.ToArray()) o.OnError(error); }
        /// <summary>
        /// A completed subject here still accepts new subscribers and passes on later OnNext calls;
        /// UniRx's Subject stops instead, ignoring further items and completing a late subscriber
        /// at once.
        /// </summary>
        public void OnCompleted() { foreach (var o in observers.ToArray()) o.OnCompleted(); observers.Clear(); }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            observers.Add(observer);
            return new Disposable(() => observers.Remove(observer));
        }
    }

    /// <summary> Publishes each new value; a new subscriber first gets the current value. </summary>
    public class ReactiveProperty<T> : IObservable<T>
    {
        readonly Subject<T> changed = new Subject<T>();
        T value;

        public ReactiveProperty() { }
        public ReactiveProperty(T initialValue) { value = initialValue; }

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                changed.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            var subscription = changed.Subscribe(observer);
            observer.OnNext(value);
            return subscription;
        }
    }

    public class BoolReactiveProperty : ReactiveProperty<bool>
    {
        public BoolReactiveProperty() { }
        public BoolReactiveProperty(bool initialValue) : base(initialValue) { }
    }

    public static class Observable
    {
        sealed class TimerEntry
        {
            public float due, period;
            public int createdFrame;
            public Action fire;
            public bool disposed;
        }

        static readonly List<TimerEntry> timers = new List<TimerEntry>();

        internal static void clearTimers() { timers.Clear(); }

        // Fires the timers that are due, never in the frame that made them.
        internal static void tickTimers()
        {
            foreach (var t in timers.ToArray())
            {
                if (t.disposed || t.createdFrame >= Time.frameCount || Time.time < t.due) continue;
                if (t.period > 0) t.due += t.period; else t.disposed = true;
                t.fire();
            }
            timers.RemoveAll(t => t.disposed);
        }

        static IObservable<long> timer(TimeSpan dueTime, TimeSpan period)
        {
            return new AnonymousObservable<long>(observer =>
            {
                long count = 0;
                var t = new TimerEntry { due = Time.time + (float)dueTime.TotalSeconds, period = (float)period.TotalSeconds, createdFrame = Time.frameCount };
                t.fire = () =>
                {
                    observer.OnNext(count++);
                    if (t.period <= 0) observer.OnCompleted();
                };
                timers.Add(t);
                return new Disposable(() => t.disposed = true);
            });
        }

        public static IObservable<long> Timer(TimeSpan dueTime) { return timer(dueTime, TimeSpan.Zero); }
        public static IObservable<long> Interval(TimeSpan period) { return timer(period, period); }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new AnonymousObservable<T>(o => source.Subscribe(new Observer<T>(x => { if (predicate(x)) o.OnNext(x); }, o.OnCompleted)));
        }

        /// <summary> The first item, then done. </summary>
        public static IObservable<T> First<T>(this IObservable<T> source)
        {
            return new AnonymousObservable<T>(o =>
            {
                bool done = false;
                IDisposable upstream = null;
                // No completion handler is passed upstream, so a source that completes without any
                // item leaves this First silent; UniRx's First sends an InvalidOperationException
                // error in that case.
                upstream = source.Subscribe(new Observer<T>(x =>
                {
                    if (done) return;
                    done = true;
                    if (upstream != null) upstream.Dispose();
                    o.OnNext(x);
                    o.OnCompleted();
                }));
                if (done) upstream.Dispose();
                return upstream;
            });
        }

        /// <summary> Passes an item, then drops the items that follow within dueTime of the game clock. </summary>
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return new AnonymousObservable<T>(o =>
            {
                float? last = null;
                return source.Subscribe(new Observer<T>(x =>
                {
                    if (last.HasValue && Time.realtimeSinceStartup - last.Value < dueTime.TotalSeconds) return;
                    last = Time.realtimeSinceStartup;
                    o.OnNext(x);
                }, o.OnCompleted));
            });
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new Observer<T>(onNext));
        }
    }

    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return new AnonymousObservable<Unit>(o =>
            {
                UnityAction call = () => o.OnNext(Unit.Default);
                button.onClick.AddListener(call);
                return new Disposable(() => button.onClick.RemoveListener(call));
            });
        }

        public static IObservable<float> OnValueChangedAsObservable(this Slider slider)
        {
            return new AnonymousObservable<float>(o =>
            {
                UnityAction<float> call = o.OnNext;
                slider.onValueChanged.AddListener(call);
                return new Disposable(() => slider.onValueChanged.RemoveListener(call));
            });
        }
    }
}

namespace UniRx.Triggers
{
    public class ObservableUpdateTrigger : MonoBehaviour
    {
        internal readonly Subject<Unit> update = new Subject<Unit>();
        void Update() { update.OnNext(Unit.Default); }
    }

    public class ObservablePointerUpTrigger : MonoBehaviour, IPointerUpHandler
    {
        internal readonly Subject<PointerEventData> pointerUp = new Subject<PointerEventData>();
        public void OnPointerUp(PointerEventData eventData) { pointerUp.OnNext(eventData); }
    }

    /// <summary>
    /// Neither trigger here completes its stream when its object is destroyed; UniRx's triggers
    /// send OnCompleted from OnDestroy.
    /// </summary>
    public static class ObservableTriggerExtensions
    {
        static T trigger<T>(Component component) where T : Component
        {
            return component.GetComponent<T>() ?? component.gameObject.AddComponent<T>();
        }

        /// <summary> Every frame while the component's object is active. </summary>
        public static IObservable<Unit> UpdateAsObservable(this Component component)
        {
            return trigger<ObservableUpdateTrigger>(component).update;
        }

        public static IObservable<PointerEventData> OnPointerUpAsObservable(this Component component)
        {
            return trigger<ObservablePointerUpTrigger>(component).pointerUp;
        }
    }
}
