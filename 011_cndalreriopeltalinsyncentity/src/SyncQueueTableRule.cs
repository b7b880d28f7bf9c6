/*
 * The queue-calling settings for one merchant: automatic delay, automatic number notices and their
 * WeChat or SMS channels, screen orientation, queuing without a phone number, and pre-ordering.
 */
using System;
using cn.dalrerio.peltalin.sync.mapping;

namespace cn.dalrerio.peltalin.sync.entity
{
	/// <summary>
    /// 排队叫号规则
	/// </summary>
    public class SyncQueueTableRule : Entity
	{
        /// <summary>
        /// No property here is tagged UniqueField.
        /// </summary>
        public  long userId { get; set; }

        public  long uid { get; set; }

        /// <summary>
        /// 0关闭1开启
        /// </summary>
        public  short autoDelayTable { get; set; }

        /// <summary>
        /// 叫号次数=叫号间隔次数
        /// </summary>
        public  int? delayTableCount { get; set; }

        /// <summary>
        /// 0关闭1开启
        /// </summary>
        public  short autoNotifyTableNumber { get; set; }

        /// <summary>
        /// notifyStartTableCount and notifyIntervalTableCount go with autoNotifyTableNumber, and
        /// null means not set rather than 0.
        /// </summary>
        public  int? notifyStartTableCount { get; set; }

        public  int? notifyIntervalTableCount { get; set; }

        /// <summary>
        /// 0关闭1开启
        /// </summary>
        public  int? notifyByWechat { get; set; }

        /// <summary>
        /// 1开启0关闭
        /// </summary>
        public  short? notifyBySms { get; set; }

        /// <summary>
        /// Like the other switches here, this is a nullable short with no value range stated.
        /// </summary>
        public  short? useQueueMarketing { get; set; }
        /// <summary>
        /// 0竖屏 1横屏
        /// </summary>
        public short? screenSizeType { get; set; }

        /// <summary>
        /// 小程序页面地址
        /// </summary>
        public string minProgramPagePath { get; set; }

        /// <summary>
        /// 不需要客户手机号就可排队0关闭1开启
        /// </summary>
        public short? allowNoPhoneQueue { get; set; }

        /// <summary>
        /// This is nullable, so null stays distinct from a closed value of 0.
        /// </summary>
        public short? allowPreOrder { get; set; }

        /// <summary>
        /// Both timestamps are non-nullable, so unset ones read as DateTime.MinValue.
        /// </summary>
        public  DateTime createDatetime { get; set; }
            
        public  DateTime sysUpdateDatetime { get; set; }
	}
}
