// Stand-in for the POS client's WPF kit: the client's payment panel for a sale made outside the ticket (plain: the
// amount due and one radio button per pay method of the store).
using System.Windows;
using System.Windows.Controls;
using PeltaLin.Domain.Repositories;
using PeltaLin.Infrastructure;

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

        /// <summary>The pay method picked on the panel; null until one is.</summary>
        public PayMethod SelectedPayMethod { get; set; }

        /// <summary>The panel a pay page places; built once.</summary>
        public UIElement PaymentMethodsPanel
        {
            get
            {
                if (paymentMethodsPanel == null)
                {
                    paymentMethodsPanel = new StackPanel { Margin = new Thickness(4) };
                    paymentMethodsPanel.Children.Add(new TextBlock { Text = Amount.ToString("0.00"), FontSize = 20 });
                    foreach (var payMethod in ObjectsContainer.GetObject<IPaymentRepository>().GetPayMethods(true))
                    {
                        var radio = new RadioButton { Content = payMethod.Name, GroupName = "PayMethods", Margin = new Thickness(2) };
                        radio.Checked += (sender, e) => SelectedPayMethod = payMethod;
                        paymentMethodsPanel.Children.Add(radio);
                    }
                }
                return paymentMethodsPanel;
            }
        }
    }
}
