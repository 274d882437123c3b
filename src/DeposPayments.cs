using System;

/// <summary>
/// The account platform's answer when asked for a payment method's products. A method that pays
/// directly comes without payment_products (null).
/// </summary>
[Serializable]
public class DeposPayments
{
    public string pm_id;
    public Payment_Products[] payment_products;
}
