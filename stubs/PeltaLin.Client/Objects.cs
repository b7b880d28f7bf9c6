// Stand-in for the POS client (PosTouch): the client's context, its account and the server-notice registry.
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLinNetwork.Entity;

namespace PeltaLin.Domain.Objects
{
    /// <summary>Where the client runs and how it was started.</summary>
    public static class PosClientContext
    {
        public static string ApplicationPath { get; set; } = AppDomain.CurrentDomain.BaseDirectory;
        public static string ApplicationVersion { get; set; } = "1.0.0.0";
        public static bool UseTestMode { get; set; }
        public static string DeviceId { get; set; } = Environment.MachineName;
        /// <summary>The edition (trade) of the account, which decides what the client offers.</summary>
        public static IndustryVersion IndustryVersion { get; set; }
        /// <summary>Where the print templates (DPT) are kept; empty for the client's folder.</summary>
        public static string DptPrintTemplatePath { get; set; }
    }

    /// <summary>The signed-in store account.</summary>
    public static class SecurityContext
    {
        public static Owner Account { get; set; } = new Owner();

        public static Cashier Cashier
        {
            get { return Cashier.Current; }
        }
    }

    /// <summary>The store account a client is signed in with: one row of the owner table.</summary>
    public class Owner
    {
        public string UserId { get; set; }
        public string Account { get; set; }
        public string Version { get; set; }
        public bool IsMaster { get; set; }
        public string Password { get; set; }
        public bool UseFreeTrialMode { get; set; }
        public IndustryVersion IndustryVersion { get; set; }
        public string Address { get; set; }
        public int Enable { get; set; }
        public string Ip { get; set; }
        public string Company { get; set; }
        public DateTime CreatedDatetime { get; set; }
        public string Email { get; set; }
        public bool IsChainStore { get; set; }
        public int IsUserGroupParent { get; set; }
        public string ManageSiteIndustry { get; set; }
        public string ParentUserId { get; set; }
        public string Tel { get; set; }
        public int Vip { get; set; }
        public string Number { get; set; }
        public string SecondIndustry { get; set; }
    }

    /// <summary>What came with a server notice.</summary>
    public class SyncContent
    {
    }

    /// <summary>Receives the server notices of one type.</summary>
    public interface INotifySubscriber
    {
        int type { get; }
        void Process(NotifyMessage message, IEnumerable<SyncContent> syncContents);
    }

    /// <summary>The subscribers of the server notices, by notice type.</summary>
    public static class NotifyConfiguration
    {
        private static readonly List<INotifySubscriber> subscribers = new List<INotifySubscriber>();

        public static void AddSubscriber(INotifySubscriber subscriber)
        {
            lock (subscribers)
            {
                subscribers.Add(subscriber);
            }
        }

        /// <summary>Hands a notice the server pushed to every subscriber of its type; returns how many took it.</summary>
        public static int Dispatch(NotifyMessage message, IEnumerable<SyncContent> syncContents = null)
        {
            INotifySubscriber[] matching;
            lock (subscribers)
            {
                matching = subscribers.Where(s => s.type == message.MessageType).ToArray();
            }
            foreach (var subscriber in matching)
            {
                subscriber.Process(message, syncContents ?? Enumerable.Empty<SyncContent>());
            }
            return matching.Length;
        }
    }
}

namespace PeltaLinNetwork.Entity
{
    /// <summary>A notice pushed by the client's server.</summary>
    public class NotifyMessage
    {
        public int MessageType { get; set; }
        public string MessageContent { get; set; }
    }
}
