// Stand-in for the POS client (PosTouch): its message and loading windows.
using System;

namespace PeltaLin.Domain.Services
{
    public interface IMessageController
    {
        /// <summary>The window the next message or loading window belongs to.</summary>
        void SetOwner(object owner);

        /// <summary>Runs the action behind a loading window; its result, or null when cancelled.</summary>
        bool? LoadingWindow(string message, Func<bool> action);

        void Alert(string message, string title);
    }
}
