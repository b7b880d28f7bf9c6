// Stand-in for the POS client (PosTouch): its message and loading windows. The stand-in shows no window: it prints a
// message, and a loading window's action runs at once on the caller's thread.
using System;

namespace PeltaLin.Domain.Services.Implementations
{
    public class MessageController : IMessageController
    {
        /// <summary>The window the next message or loading window belongs to.</summary>
        public object Owner { get; private set; }

        public void SetOwner(object owner)
        {
            Owner = owner;
        }

        public bool? LoadingWindow(string message, Func<bool> action)
        {
            return action();
        }

        public void Alert(string message, string title)
        {
            Console.WriteLine("message: {0}: {1}", title, message);
        }
    }
}
