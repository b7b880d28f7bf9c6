/*
 * Defines eight request messages that share one layout: each holds a 32-bit antenna number and an
 * 8-bit frequency cursor, and each differs only in the msgId set by its constructor (39, 32, 45,
 * 46, 36, 33, 43 and 44), while mt_8_11 comes from the same string resource for all. A caller sets
 * AntennaNum and FreqCursor, then calls pack, which writes the two values as 40 flags in that
 * order and converts them into cData and dLen. When cData holds a reply, ackUnpack reads a single
 * status byte into RtCode and, for codes 0 through 4, sets RtMsg from a table of resource strings
 * that every class builds the same way. No state is shared between the classes or between
 * instances.
 */
using System;
using DrataVel.Reader.Api.Utils;
using System.Collections;
using System.Collections.Generic;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// The request message of 'MsgTestGjbLOCK'.   
    /// </summary>
    public class MsgTestGjbLOCK : Message
    {               
		/// <summary>
		/// Written first in the packed payload, filling 32 bit positions; only pack reads it, so a
		/// value set after pack has run reaches cData only when pack is called again.
		/// </summary>
		private UInt32				_antennaNum; 
		/// <summary>
		/// Packed into the 8 positions right after the antenna number.
		/// </summary>
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbLOCK 
        /// </summary>
		public MsgTestGjbLOCK()
		{        
            // Sets the message type that identifies this request; dLen starts at zero and stays
            // there until pack fills cData.
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // The msgId is the only value that sets this class apart from the other seven in
                // the file, which share mt_8_11 and the payload layout.
                this.msgType.msgId = (byte)39;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // Scratch buffer with one flag per bit; BUFFER_SIZE * 8 must be at least 40, or
            // BitArray.CopyTo throws for lack of room in the destination.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            // Counts the flags written so far and marks where the next field starts.
            int _position = 0;
            // The antenna number fills positions 0 to 31; the bit order within them is whatever
            // Util.ConvertIntToBitArray produces.
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            // The cursor byte fills positions 32 to 39, so the payload ends with _position at 40.
            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            // Copies only the 40 written flags, so the converter does not receive the unused tail
            // of the scratch buffer, which would otherwise add trailing false flags to cData.
            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            // dLen is taken from the converted array so the declared length and cData always
            // agree; the cast cannot truncate for a payload this short.
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            // The status table is rebuilt on each call; keys 0 to 4 map to resource strings, and
            // every class in this file builds the same table.
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // Only a reply of exactly one byte is read; a null cData or any other length leaves
            // RtCode and RtMsg as they were.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                // For example, cData {0x02} sets RtCode to 2 and RtMsg to the entry for 2, while
                // {0x07} sets RtCode to 7 and leaves RtMsg unchanged, because only 0 to 4 are keys
                // in the table.
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbNAK'.   
    /// </summary>
    public class MsgTestGjbNAK : Message
    {               
		/// <summary>
		/// Same two payload fields as MsgTestGjbLOCK, in the same order: 32 bits of antenna number,
		/// then 8 bits of cursor.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbNAK 
        /// </summary>
		public MsgTestGjbNAK()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // Only msgId 32 tells this request apart from the others in the file.
                this.msgType.msgId = (byte)32;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // Writes the same 40-flag payload as the other classes, so a change to the layout here
            // must be repeated in all eight pack methods to keep them in step.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            // Trimming to _position keeps cData limited to the flags actually written.
            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            // Keys 0 to 4 map to the same resource strings as in every other class, so a code
            // means the same thing whichever request it answers.
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // A reply of any length other than one byte, or a null cData, is ignored and keeps the
            // previous RtCode and RtMsg.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                // Codes outside 0 to 4 still set RtCode but leave RtMsg from any earlier reply.
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbQuery'.   
    /// </summary>
    public class MsgTestGjbQuery : Message
    {               
		/// <summary>
		/// Antenna number and cursor for this request, packed in that order by pack.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbQuery 
        /// </summary>
		public MsgTestGjbQuery()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // msgId 45 is this class's only difference from the rest; the next class in the
                // file uses 46.
                this.msgType.msgId = (byte)45;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // pack must run after AntennaNum and FreqCursor are set, since it reads the fields
            // only at this point.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            // With _position at 40, the trimmed copy holds exactly the antenna bits followed by
            // the cursor bits.
            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // RtCode is read from the single reply byte; for example {0x00} gives RtCode 0 and
            // RtMsg from the first table entry.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbQueryRep'.   
    /// </summary>
    public class MsgTestGjbQueryRep : Message
    {               
		/// <summary>
		/// The same payload fields as the other requests, read only by pack.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbQueryRep 
        /// </summary>
		public MsgTestGjbQueryRep()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // msgId 46 is the one value that differs from MsgTestGjbQuery.
                this.msgType.msgId = (byte)46;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // Builds the 32 + 8 flag payload; with BUFFER_SIZE * 8 below 40, the first CopyTo
            // throws before cData is touched.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            // cData is replaced by each call to pack, and dLen is updated from it on the next
            // line.
            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // A one-byte reply sets RtCode; RtMsg changes only when that byte is between 0 and 4.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbREAD'.   
    /// </summary>
    public class MsgTestGjbREAD : Message
    {               
		/// <summary>
		/// Antenna number and frequency cursor, sent as 32 and then 8 bits.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbREAD 
        /// </summary>
		public MsgTestGjbREAD()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // msgId 36 tells this request apart from the other classes that share this layout.
                this.msgType.msgId = (byte)36;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // Layout matches every other class here: positions 0 to 31 hold the antenna number,
            // positions 32 to 39 hold the cursor.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // Replies longer than one byte are not parsed at all, so RtCode stays as it was before
            // the call.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbREFRESHRN'.   
    /// </summary>
    public class MsgTestGjbREFRESHRN : Message
    {               
		/// <summary>
		/// Payload fields, packed in declaration order.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbREFRESHRN 
        /// </summary>
		public MsgTestGjbREFRESHRN()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // msgId 33 is the only thing distinguishing this message type from the others.
                this.msgType.msgId = (byte)33;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // A cursor of 0 and an antenna number of 0 still yield a full 40-flag payload, so dLen
            // is never left at zero once pack completes.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // For example, {0x04} sets RtCode 4 and RtMsg to the last table entry, while {0x05}
            // sets RtCode 5 and keeps the earlier RtMsg.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbSHRINK'.   
    /// </summary>
    public class MsgTestGjbSHRINK : Message
    {               
		/// <summary>
		/// The same antenna number and cursor fields as the other requests.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbSHRINK 
        /// </summary>
		public MsgTestGjbSHRINK()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // msgId 43 identifies this request; the payload and reply handling match the other
                // classes.
                this.msgType.msgId = (byte)43;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // The antenna number goes first and the cursor second; swapping the two blocks would
            // change the byte order of cData.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // A null or multi-byte cData leaves this message's status untouched.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
    /// <summary>
    /// The request message of 'MsgTestGjbSORT'.   
    /// </summary>
    public class MsgTestGjbSORT : Message
    {               
		/// <summary>
		/// Antenna number and cursor, read only when pack runs.
		/// </summary>
		private UInt32				_antennaNum; 
		private byte				_freqCursor;

		public UInt32 AntennaNum
		{
			get { return _antennaNum; }
			set { _antennaNum = value; }
		}

		public byte FreqCursor
		{
			get { return _freqCursor; }
			set { _freqCursor = value; }
		}

        /// <summary>
        /// Creates a new MsgTestGjbSORT 
        /// </summary>
		public MsgTestGjbSORT()
		{        
            try
            {
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = StringResource.GetString(906);
                // msgId 44 is this class's only difference from the others in the file.
                this.msgType.msgId = (byte)44;
                this.dLen = 0;
            }
            catch
            {                
                
            }
		}

        /// <summary>
        /// Pack a command message.
        /// </summary>
        public override void pack()
        {
            // Writes 40 flags into the scratch buffer, then trims and converts them, exactly as
            // the other seven requests do.
            bool[] _buffer = new bool[BUFFER_SIZE * 8];
            int _position = 0;
            BitArray bit = Util.ConvertIntToBitArray(_antennaNum, 32);
            bit.CopyTo(_buffer, _position);
            _position += 32;

            bit = Util.ConvertIntToBitArray(_freqCursor, 8);
            bit.CopyTo(_buffer, _position);
            _position += 8;


            bool[] _tempbuffer = new bool[_position];
            Array.Copy(_buffer, 0, _tempbuffer, 0, _position);

            cData = Util.ConvertBitArrayToByteArray(_tempbuffer);
            // Keeps dLen equal to the converted payload length after each pack.
            this.dLen = (UInt16)this.cData.Length;
		}

        /// <summary>
        /// Unpack a response message.
        /// </summary>
        public override void ackUnpack()
        {
            Dictionary<byte, string> dict;
            Dictionary<byte, string> dict_tm = new Dictionary<byte, string>();
		dict_tm.Add(0x0, StringResource.GetString(2478));
		dict_tm.Add(0x1, StringResource.GetString(2498));
		dict_tm.Add(0x2, StringResource.GetString(4506));
		dict_tm.Add(0x3, StringResource.GetString(4894));
		dict_tm.Add(0x4, StringResource.GetString(3050));
            dict = dict_tm;

            // As in every class here, only a single-byte reply is decoded, and RtMsg changes only
            // for codes 0 through 4.
            if (this.cData != null && cData.Length==1)
            {
                this.RtCode = cData[0];
                if (dict.ContainsKey(RtCode))
                {
                    this.RtMsg = dict[RtCode];
                }
            }
        }
    }
}
