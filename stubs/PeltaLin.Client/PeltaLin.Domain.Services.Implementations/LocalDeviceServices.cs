// Stand-in for the POS client (PosTouch): the member card reader. The client drives the reader attached to the machine; the stand-in
// has none and reads the cards put in Cards, one per read.
using System;
using System.Collections.Concurrent;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services.Implementations
{
    public class LocalDeviceServices : ILocalDeviceServices
    {
        private volatile Action<ReadCardResponseModel> autoReadCallback;

        /// <summary>The cards laid on the reader, in turn.</summary>
        public ConcurrentQueue<string> Cards { get; } = new ConcurrentQueue<string>();

        public string ReadCardNumber(out string errMsg)
        {
            if (Cards.TryDequeue(out var cardNo))
            {
                errMsg = null;
                return cardNo;
            }
            errMsg = "未读到卡";
            return null;
        }

        public void AutoReadCardNumber(Action<ReadCardResponseModel> callback)
        {
            autoReadCallback = callback;
            while (autoReadCallback != null && Cards.TryDequeue(out var cardNo))
            {
                autoReadCallback?.Invoke(new ReadCardResponseModel { State = true, CardNo = cardNo });
            }
        }

        public void StopAutoReadCardNumber()
        {
            autoReadCallback = null;
        }
    }
}
