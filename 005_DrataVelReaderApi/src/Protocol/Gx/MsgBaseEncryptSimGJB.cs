/*
 * Builds the request body for the SIM-card key-management commands (init, change password, make
 * tag password, encrypt, decrypt) and decodes the reply. pack goes through the five parameter
 * properties in a fixed order. For each one that is non-null, it writes a one-byte tag (1 to 5)
 * and then that object's own bytes. ackUnpack reads the reply as a run of (command byte,
 * return-code byte) records. For successful type 3, 4 and 5 records it stores the data that
 * follows both as raw bytes and as a hex string in the matching result properties. Set the
 * parameter properties before pack, and read the result properties only after ackUnpack has run on
 * a reply.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DrataVel.Reader.Api.Utils;

namespace DrataVel.Reader.Api.Protocol.Gx
{
    /// <summary>
    /// sim卡密钥管理（GJB188）
    /// </summary>
    public class MsgBaseEncryptSimGJB : Message
    {
        /// <summary>
        /// sim卡初始化
        /// </summary>
        private ParamGJBSimInit simInit;
        /// <summary>
        /// 修改身份口令命令
        /// </summary>
        private ParamGJBSimChangePwd simChangePwd;
        /// <summary>
        /// 制作标签口令
        /// </summary>
        private ParamGJBSimMakeTagPwd simMakeTagPwd;
        /// <summary>
        /// 加密
        /// </summary>
        private ParamGJBSimEcrypt ecrypt;
        /// <summary>
        /// 解密
        /// </summary>
        private ParamGJBSimDecrypt decrypt;
        /// <summary>
        /// 制作标签口令返回值
        /// </summary>
        private byte[] makeTagPwdRt;
        /// <summary>
        /// 网口命令返回十六进制读写器标签口令
        /// </summary>
        private String sMakeTagPwdRt;
        /// <summary>
        /// 加密返回值
        /// </summary>
        private byte[] ecryptRt;
        /// <summary>
        /// 网口命令返回十六进制加密数据
        /// </summary>
        private String sEcryptRt;
        /// <summary>
        /// 解密返回值
        /// </summary>
        private byte[] decryptRt;
        /// <summary>
        /// 网口命令返回十六进制解密数据
        /// </summary>
        private String sDecryptRt;

        /// <summary>
        /// Sim卡初始化
        /// </summary>
        public ParamGJBSimInit SimInit
        {
            get
            {
                return this.simInit;
            }
            // A non-null value adds a tag-1 section to the next pack; set it back to null to leave
            // that section out.
            set
            {
                this.simInit = value;
            }
        }

        /// <summary>
        /// 修改身份口令
        /// </summary>
        public ParamGJBSimChangePwd SimChangePwd
        {
            get
            {
                return this.simChangePwd;
            }
            // A non-null value adds a tag-2 section to the next pack.
            set
            {
                this.simChangePwd = value;
            }
        }

        /// <summary>
        /// 制作标签口令
        /// </summary>
        public ParamGJBSimMakeTagPwd SimMakeTagPwd
        {
            get
            {
                return this.simMakeTagPwd;
            }
            // A non-null value adds a tag-3 section to the next pack; a successful reply to it
            // fills MakeTagPwdRt.
            set
            {
                this.simMakeTagPwd = value;
            }
        }

        /// <summary>
        /// 加密
        /// </summary>
        public ParamGJBSimEcrypt Ecrypt
        {
            get
            {
                return this.ecrypt;
            }
            // A non-null value adds a tag-4 section to the next pack; a successful reply to it
            // fills EcryptRt.
            set
            {
                this.ecrypt = value;
            }
        }
        /// <summary>
        /// 解密
        /// </summary>
        public ParamGJBSimDecrypt Decrypt
        {
            get
            {
                return this.decrypt;
            }
            // A non-null value adds a tag-5 section to the next pack; a successful reply to it
            // fills DecryptRt.
            set
            {
                this.decrypt = value;
            }
        }

        /// <summary>
        /// 制作标签口令返回值
        /// </summary>
        public byte[] MakeTagPwdRt
        {
            get
            {
                return this.makeTagPwdRt;
            }
            // ackUnpack overwrites this with a fresh 4-byte array for each successful type-3
            // record; with no such record it keeps its previous value.
            set
            {
                this.makeTagPwdRt = value;
            }
        }
        /// <summary>
        /// 网口命令返回十六进制读写器标签口令
        /// </summary>
        public String SMakeTagPwdRt
        {
            get
            {
                return this.sMakeTagPwdRt;
            }
            set
            {
                this.sMakeTagPwdRt = value;
            }
        }

        /// <summary>
        /// 加密返回值
        /// </summary>
        public byte[] EcryptRt
        {
            get
            {
                return this.ecryptRt;
            }
            // ackUnpack replaces this from a successful type-4 record with all bytes left in the
            // reply.
            set
            {
                this.ecryptRt = value;
            }
        }
        /// <summary>
        /// 网口命令返回十六进制加密数据
        /// </summary>
        public String SEcryptRt
        {
            get
            {
                return this.sEcryptRt;
            }
            set
            {
                this.sEcryptRt = value;
            }
        }
        /// <summary>
        /// 解密返回值
        /// </summary>
        public byte[] DecryptRt
        {
            get
            {
                return this.decryptRt;
            }
            // ackUnpack replaces this from a successful type-5 record with all bytes left in the
            // reply.
            set
            {
                this.decryptRt = value;
            }
        }
        /// <summary>
        /// 网口命令返回十六进制解密数据
        /// </summary>
        public String SDecryptRt
        {
            get
            {
                return this.sDecryptRt;
            }
            set
            {
                this.sDecryptRt = value;
            }
        }

        public MsgBaseEncryptSimGJB()
        {
            try
            {
                // The message type and id are fixed for this command; m stays 0 until pack
                // computes the body length.
                this.msgType = new MsgType();
                this.msgType.mt_8_11 = "0010";
                this.msgType.msgId = 100;
                this.m = 0;
            }
            catch (Exception)
            {
            }
        }

        public override void pack()
        {
            // Scratch buffer with one bool per bit, sized for BUFFER_SIZE bytes; a body that grows
            // past that makes a CopyTo throw.
            bool[] bitBuffer = new bool[8 * Message.BUFFER_SIZE];
            // _pos is the bit cursor; every write advances it by a multiple of 8, so it always
            // ends on a byte boundary.
            int _pos = 0;
            if (null != simInit)
            {
                // Only the tag and the raw parameter bytes are written; no length field separates
                // the sections.
                Util.ConvertIntToBitArray(1u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] bytes = simInit.toBytes();
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * bytes.Length;
            }
            // Sections land in tag order 1 to 5 no matter in which order the properties were set,
            // and several can share one body.
            if (null != simChangePwd)
            {
                Util.ConvertIntToBitArray(2u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] bytes = simChangePwd.toBytes();
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * bytes.Length;
            }
            if (null != simMakeTagPwd)
            {
                Util.ConvertIntToBitArray(3u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] bytes = simMakeTagPwd.toBytes();
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * bytes.Length;
            }
            if (null != ecrypt)
            {
                Util.ConvertIntToBitArray(4u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] bytes = ecrypt.toBytes();
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * bytes.Length;
            }
            if (null != decrypt)
            {
                Util.ConvertIntToBitArray(5u, 8).CopyTo(bitBuffer, _pos); _pos += 8;

                byte[] bytes = decrypt.toBytes();
                Util.ConvertByteArrayToBitArray(bytes).CopyTo(bitBuffer, _pos);
                _pos += 8 * bytes.Length;
            }
            // Trim the buffer to the bits actually written. Example: only Ecrypt set, with a
            // 6-byte toBytes result, gives _pos = 8 + 48 = 56 bits, so cData is 7 bytes and m is
            // 7.
            bool[] target = new bool[_pos];
            Array.Copy(bitBuffer, 0, target, 0, _pos);

            this.cData = Util.ConvertBitArrayToByteArray(target);
            this.m = this.cData.Length;                        //消息体数据长度
        }

        public override void ackUnpack()
        {
            Dictionary<byte, String> dic = new Dictionary<byte, String>();
            dic.Add((byte)0, "Success.");
            dic.Add((byte)1, "Other error.");
            dic.Add((byte)2, "Other error.");
            dic.Add((byte)3, "Other error.");
            dic.Add((byte)4, "Other error.");
            // A null or empty reply leaves RtCode and every result field unchanged.
            if (null != this.cData && cData.Length != 0)
            {
                int _counter = 0;
                BitArray newBit = Util.ConvertByteArrayToBitArray(this.cData);
                // Each pass consumes a 2-byte record header; the loop keeps going while the next
                // byte still starts inside cData.
                while (_counter / 8 < cData.Length)
                {
                    //命令字
                    byte paramType = (byte)Util.CalculateVal(ref newBit, ref _counter, 8);
                    //返回码
                    RtCode = (byte)Util.CalculateVal(ref newBit, ref _counter, 8);
                    // RtCode is overwritten on every record, so after the loop it holds the last
                    // record's code. Types 1 and 2, unknown types and failed records consume only
                    // their 2-byte header.
                    switch (paramType)
                    {
                        // A successful type-3 record carries a fixed 4-byte value; if fewer than 4
                        // bytes follow the header, Array.Copy throws ArgumentException.
                        case (byte)3:
                            {
                                if (RtCode == 0)
                                {
                                    makeTagPwdRt = new byte[4];
                                    if (makeTagPwdRt.Length > 0)
                                    {
                                        Array.Copy(this.cData, (_counter) / 8, this.makeTagPwdRt, 0, makeTagPwdRt.Length);
                                    }
                                    this.sMakeTagPwdRt = Util.ConvertByteArrayToHexString(makeTagPwdRt);
                                    // Advance past the 4 value bytes so the next record header is
                                    // read after them.
                                    _counter += 8 * makeTagPwdRt.Length;
                                }
                                break;
                            }
                        case 4:
                            {
                                if (RtCode == 0)
                                {
                                    // Encrypted data has no length field, so everything after the
                                    // header is taken. Example: a 10-byte reply with this record
                                    // first has _counter 16, giving an 8-byte result; _counter
                                    // then becomes 80 and the loop ends, so no record can follow
                                    // this one.
                                    ecryptRt = new byte[cData.Length - _counter / 8];
                                    if (ecryptRt.Length > 0)
                                    {
                                        Array.Copy(this.cData, (_counter) / 8, this.ecryptRt, 0, ecryptRt.Length);
                                    }
                                    this.sEcryptRt = Util.ConvertByteArrayToHexString(ecryptRt);
                                    _counter += 8 * ecryptRt.Length;
                                }
                                break;
                            }
                        case 5:
                            {
                                if (RtCode == 0)
                                {
                                    // As in the encrypt case, the rest of the reply becomes the
                                    // decrypted data and ends the loop.
                                    decryptRt = new byte[cData.Length - _counter / 8];
                                    if (decryptRt.Length > 0)
                                    {
                                        Array.Copy(this.cData, (_counter) / 8, this.decryptRt, 0, decryptRt.Length);
                                    }
                                    this.sDecryptRt = Util.ConvertByteArrayToHexString(decryptRt);
                                    _counter += 8 * decryptRt.Length;
                                }
                                break;
                            }
                    }
                }
            }
        }
    }
}
