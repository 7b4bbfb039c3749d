// Stand-in for uFrame 1.x EventAggregator (uFrame.Kernel): Publish(object) and OnEvent<T>() over UniRx subjects.
using System;
using System.Collections.Generic;
using System.Linq;
using uFrame.MVVM;

namespace uFrame.Kernel
{
    public interface IEventAggregator
    {
        IObservable<TEvent> GetEvent<TEvent>();
        void Publish<TEvent>(TEvent evt);
    }

    public class EventAggregator : IEventAggregator
    {
        class Channel { public Type Type; public object Subject; public Action<object> Push; }
        readonly List<Channel> channels = new List<Channel>();

        public IObservable<TEvent> GetEvent<TEvent>()
        {
            var ch = channels.FirstOrDefault(c => c.Type == typeof(TEvent));
            if (ch == null)
            {
                var subject = new UniRx.Subject<TEvent>();
                ch = new Channel { Type = typeof(TEvent), Subject = subject, Push = o => subject.OnNext((TEvent)o) };
                channels.Add(ch);
            }
            return (IObservable<TEvent>)ch.Subject;
        }

        // Every subscriber of the event's type (or a type it derives from) gets it, at once.
        public void Publish<TEvent>(TEvent evt)
        {
            if (evt == null) return;
            foreach (var ch in channels.ToList())
                if (ch.Type.IsInstanceOfType(evt)) ch.Push(evt);
        }
    }

    public static class EventAggregatorExtensions
    {
        public static IObservable<TEvent> OnEvent<TEvent>(this IEventAggregator aggregator) => aggregator.GetEvent<TEvent>();
    }
}
