// Stand-in for the POS client's WPF kit: the client's payment panel for a sale made outside the ticket (plain: the
// amount due and one radio button per payment method the store accepts).
using System.Windows;
using System.Windows.Controls;
using PosTouch;

namespace PeltaLin.Domain.Objects
{
    public class PaymentModuleProxy
    {
        private StackPanel paymentMethodsPanel;

        public PaymentModuleProxy(decimal amount)
        {
            Amount = amount;
        }

        public decimal Amount { get; }

        /// <summary>The method picked on the panel; null until one is.</summary>
        public PaymentMethod SelectedPaymentMethod { get; set; }

        /// <summary>The panel a pay page places; built once.</summary>
        public UIElement PaymentMethodsPanel
        {
            get
            {
                if (paymentMethodsPanel == null)
                {
                    paymentMethodsPanel = new StackPanel { Margin = new Thickness(4) };
                    paymentMethodsPanel.Children.Add(new TextBlock { Text = Amount.ToString("0.00"), FontSize = 20 });
                    foreach (var method in PaymentMethodManager.GetPaymentMethods())
                    {
                        var radio = new RadioButton { Content = method.Name, GroupName = "PaymentMethods", Margin = new Thickness(2) };
                        radio.Checked += (sender, e) => SelectedPaymentMethod = method;
                        paymentMethodsPanel.Children.Add(radio);
                    }
                }
                return paymentMethodsPanel;
            }
        }
    }
}
