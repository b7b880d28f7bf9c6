// Stand-in for the POS client (PosTouch): the devices attached to this machine; here only the member card reader.
using System;
using PeltaLin.Domain.Objects;

namespace PeltaLin.Domain.Services
{
    public interface ILocalDeviceServices
    {
        /// <summary>One read; the card number, or null with errMsg.</summary>
        string ReadCardNumber(out string errMsg);

        /// <summary>Reads over and over, reporting each read to the callback, until StopAutoReadCardNumber.</summary>
        void AutoReadCardNumber(Action<ReadCardResponseModel> callback);

        void StopAutoReadCardNumber();
    }
}
