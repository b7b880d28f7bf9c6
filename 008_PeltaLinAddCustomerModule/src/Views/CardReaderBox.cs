/*
 * A text box that takes card numbers from a card device, either by a one-off Read or by a loop of
 * device callbacks. It can also take keyboard-style raw input hooked into the window's message
 * loop. TurnOn needs the control to be loaded and chooses which sources are active; TurnOff undoes
 * this and is queued to run once when the control unloads. Every card number goes to
 * OnReadCardNumber, and a true result from it stops the device's auto read. The _isRunning flag
 * and IsCardReaderEnabled decide whether Read, TurnOn and loop reading do anything.
 */
using System;
using PeltaLin.Core;
using PeltaLin.Core.Platform.Windows.RawInput;
using PeltaLin.Domain.Objects;
using PeltaLin.Domain.Services;
using PeltaLin.Infrastructure;
using PeltaLin.UIKit;
using PeltaLin.UIKit.Controls;
using PosTouch;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;

namespace PeltaLin.AddCustomerModule.Views
{
    /// <summary>
    /// 读卡器输入框
    /// </summary>
    public class CardReaderBox : TextBoxEx
    {
        /// <summary>
        /// Read-only outside the class and true by default; TurnOn sets it from the DirectRead
        /// flag and TurnOff sets it back to true; while it is false, TurnOn and Read do nothing.
        /// </summary>
        private static readonly DependencyPropertyKey IsCardReaderEnabledPropertyKey =
            DependencyProperty.RegisterReadOnly("IsCardReaderEnabled", typeof (bool), typeof (CardReaderBox),
                                                new PropertyMetadata(true));

        /// <summary>
        /// 标识：IsCardReaderEnabled
        /// </summary>
        public static readonly DependencyProperty IsCardReaderEnabledProperty =
            IsCardReaderEnabledPropertyKey.DependencyProperty;

        /// <summary>
        /// 标识：IsLoopReading
        /// </summary>
        public static readonly DependencyProperty IsLoopReadingProperty = DependencyProperty.Register(
            "IsLoopReading", typeof (bool), typeof (CardReaderBox), new PropertyMetadata(false));
        //标识键盘读卡输入是否可输入（实际上除了弹出模态框而自动失去焦点的，其他的都不会失去焦点）
        private bool enableKeyboardInput;

        //上次读取到的卡号
        private string _lastReadCardDeviceText;

        /// <summary>
        /// Created lazily in RunCardReader and reused, so every AutoReadCardNumber call gets the
        /// same delegate instance.
        /// </summary>
        private Action<ReadCardResponseModel> _readCallback;

        /// <summary>
        /// Resolved once in the constructor; it serves every read, auto read and stop call.
        /// </summary>
        private ILocalDeviceServices _localDeviceServices;

        /// <summary>
        /// Kept in a field so that RemoveHook in TurnOff receives the same delegate instance that
        /// AddHook got in TurnOn.
        /// </summary>
        private HwndSourceHook _hwndSourceHook;

        /// <summary>
        /// Window source found in TurnOn; it stays null when the control has no HwndSource, and
        /// then TurnOff skips RemoveHook.
        /// </summary>
        private HwndSource _hwndSource;

        /// <summary>
        /// 初始化 <see cref="CardReaderBox"/> 的新实例。
        /// </summary>
        public CardReaderBox()
        {
            // Keyboard input counts as allowed until TurnOn or TurnOff decides otherwise.
            enableKeyboardInput = true;

            _localDeviceServices = ObjectsContainer.GetObject<ILocalDeviceServices>();
            _hwndSourceHook = WindowWndProc;
            // Loaded is used to queue TurnOff for unload, pairing it with TurnOn, which only works
            // once the control is loaded.
            Loaded += CardReaderBoxLoaded;
            // The caret stays visible while the box is read-only, and clicking or tapping clears
            // read-only.
            IsReadOnlyCaretVisible = true;
        }

        #region 属性

        /// <summary>
        /// 获取读卡器是否可用
        /// </summary>
        public bool IsCardReaderEnabled
        {
            get { return (bool)GetValue(IsCardReaderEnabledProperty); }
            private set { SetValue(IsCardReaderEnabledPropertyKey, value); }
        }

        /// <summary>
        /// 获取或设置读卡时是否持续读。
        /// 此节点的说明：如果待判断数据是循环类型数据，这里默认设置为循环读。如果待判断数据不是
        /// 循环类型数据（比如单一的验证输入框），默认为点击读。如果客户点击读无法读取到数据，则
        /// 需要确认将此节点替换为循环读取。
        /// </summary>
        /// <value>是否循环。</value>
        public bool IsLoopReading
        {
            get { return (bool)GetValue(IsLoopReadingProperty); }
            set { SetValue(IsLoopReadingProperty, value); }
        }

        /// <summary>
        /// 获取或设置当读取完成后，发送的卡号信息。
        /// 并返回一个 Boolean 值，表示是否需要终止读卡行为。
        /// </summary>
        public Func<string, bool> OnReadCardNumber { get; set; }



        #endregion 属性

        #region 重写方法

        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.MouseUp" /> routed event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // A click makes the box editable; nothing in this class sets IsReadOnly back to true.
            IsReadOnly = false;
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.UIElement.TouchUp" /> routed event.
        /// </summary>
        /// <param name="e">Event data for the event.</param>
        protected override void OnTouchUp(TouchEventArgs e)
        {
            IsReadOnly = false;
            base.OnTouchUp(e);
        }

        #endregion 重写方法

        #region 方法

        /// <summary>
        /// 主动读卡
        /// </summary>
        public void Read()
        {
            // Does nothing until TurnOn has run with DirectRead (IsCardReaderEnabled true) and
            // TurnOff has not run since.
            if (!IsCardReaderEnabled)
            {
                return;
            }

            if (!_isRunning)
            {
                return;
            }

            string errMsg = LocalizeExtensions.Localize("读卡失败，请重试");
            string deviceText = string.Empty;
            // Lock runs the device read under a waiting message and succeeds only when the device
            // returned a non-empty card number.
            if (
                WaitingWorkerThread.Lock(LocalizeExtensions.Localize("读卡"), LocalizeExtensions.Localize("系统正在进行读卡，请稍后..."),
                                         () =>
                                         {
                                             deviceText = _localDeviceServices.ReadCardNumber(out errMsg);
                                             return !string.IsNullOrEmpty(deviceText);
                                         }))
            {
                if (OnReadCardNumber != null)
                {
                    // A true result means the owner is finished: auto read is stopped and the loop
                    // is not restarted. Otherwise RunCardReader resumes looping, but only in loop
                    // mode.
                    if (OnReadCardNumber(deviceText))
                    {
                        StopAutoRead();
                        return;
                    }
                }
                RunCardReader();
            }
            else
            {
                // When the read fails or returns nothing, only loop mode goes back to automatic
                // reading; click mode stays idle until the next Read.
                if (IsLoopReading)
                {
                    RunCardReader();
                }
            }
        }

        /// <summary>
        /// 停止读卡设备自动读卡
        /// </summary>
        public void StopAutoRead()
        {
            _localDeviceServices.StopAutoReadCardNumber();
        }

        /// <summary>
        /// Set by TurnOn and cleared by TurnOff, so calling either one twice in a row is a no-op.
        /// </summary>
        private bool _isRunning;

        /// <summary>
        /// 打开读卡器及键盘读卡器
        /// </summary>
        public void TurnOn(CardReadMode mode)
        {
            //如果未加载，则不允许调用。这将导致在加载事件执行之前尝试将控件状态发送到设备。
            if (!IsLoaded)
            {
                // Throws when the control is not loaded, because the window source needed for the
                // raw-input hook cannot be found before that.
                throw new InvalidOperationException();
            }

            if (!IsCardReaderEnabled)
            {
                return;
            }
            if (_isRunning)
            {
                return;
            }
            _isRunning = true;

            // When this is false, TurnOff still unhooks and unregisters because _isRunning is set.
            IsCardReaderEnabled = (mode & CardReadMode.DirectRead) == CardReadMode.DirectRead;
            // ResetCardReader sees the IsCardReaderEnabled value just set, so loop reading starts
            // only when mode contains DirectRead.
            ResetCardReader();
            var rawData = RawInputData.Current;
            // Without a RawInputData instance, keyboard setup is skipped and enableKeyboardInput
            // keeps its previous value.
            if (rawData != null)
            {
                if ((mode & CardReadMode.KeyboardRead) == CardReadMode.KeyboardRead)
                {
                    enableKeyboardInput = true;
                    _hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                    if (_hwndSource != null)
                    {
                        _hwndSource.AddHook(_hwndSourceHook);
                        // Registers keyboard raw input for this window's handle so that its
                        // messages reach WindowWndProc through the hook.
                        RawInputDevice.RegisterDevice(HidUsageAndPage.Keyboard, RawInputDeviceFlags.None, _hwndSource.Handle);
                    }
                    rawData.EnableGetRawInputData = true;
                }
                else
                {
                    // Without KeyboardRead, raw input is switched off and OnGotKeyboardFocus will
                    // not switch it back on.
                    enableKeyboardInput = false;
                    rawData.EnableGetRawInputData = false;
                }
            }
        }

        /// <summary>
        /// 关闭读卡器及键盘读卡器
        /// </summary>
        public void TurnOff()
        {
            if (!_isRunning)
            {
                return;
            }
            _isRunning = false;
            // Restores the default so that the next TurnOn evaluates DirectRead afresh.
            IsCardReaderEnabled = true;
            StopAutoRead();
            if (_hwndSource != null)
            {
                _hwndSource.RemoveHook(_hwndSourceHook);
            }
            // Unregisters even when TurnOn registered nothing, for example when there was no
            // window source or KeyboardRead was not set.
            RawInputDevice.UnregisterDevice(HidUsageAndPage.Keyboard);
            var rawData = RawInputData.Current;
            if (rawData != null)
            {
                enableKeyboardInput = false;
                rawData.EnableGetRawInputData = false;
            }
        }

        #endregion 方法

        //控件加载，注册卸载触发执行事件
        private void CardReaderBoxLoaded(object sender, RoutedEventArgs e)
        {
            this.ExecuteOneTimeTaskOnControlUnloaded(TurnOff);
        }

        //失去焦点，禁用键盘
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            // RawInputData.Current is shared, so losing focus switches raw input off whichever
            // control enabled it.
            RawInputData.Current.EnableGetRawInputData = false;
            base.OnLostFocus(e);
        }
        //获得焦点是否根据标识决定是否获得键盘输入（四个界面获得焦点，只能一个界面获得键盘输入）
        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // Re-enables raw input on focus only while TurnOn's KeyboardRead choice is in effect;
            // boxes with the flag false leave it off.
            if (enableKeyboardInput)
            {
                RawInputData.Current.EnableGetRawInputData = true;
            }
            base.OnGotKeyboardFocus(e);
        }

        private void ResetCardReader()
        {
            if (!IsCardReaderEnabled)
            {
                return;
            }

            // In click mode nothing starts here; reading waits for Read.
            if (IsLoopReading)
            {
                RunCardReader();
            }
        }

        private void RunCardReader()
        {
            if (IsLoopReading)
            {
                if (_readCallback == null)
                {
                    _readCallback = AutoReadCardNoCallBack;
                }
                _localDeviceServices.AutoReadCardNumber(_readCallback);
            }
        }

        private void AutoReadCardNoCallBack(ReadCardResponseModel response)
        {
            // Failed responses are ignored, and the loop stays as the device left it.
            if (response.State)
            {
                //持续读取卡号
                if (string.IsNullOrEmpty(response.CardNo))
                {
                    return;
                }

                // Repeats of the last card are ignored, and the last number is never cleared. For
                // reads A, A, B, A, the callback fires for A, B and A.
                if (_lastReadCardDeviceText == response.CardNo)
                {
                    return;
                }

                _lastReadCardDeviceText = response.CardNo;
                //显式设置读卡器读取到的卡号字符串
                if (OnReadCardNumber != null)
                {
                    if (OnReadCardNumber(response.CardNo))
                    {
                        StopAutoRead();
                    }
                }
            }
        }

        private IntPtr WindowWndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Every window message goes to ProcessRawInputData with this box as target. Zero is
            // returned and handled stays false, so WPF still processes the message as usual.
            RawInputData.Current.ProcessRawInputData(msg, lParam, this);

            return IntPtr.Zero;
        }
    }
}
