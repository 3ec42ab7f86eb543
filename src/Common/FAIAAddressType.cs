/*
 * Defines six address kinds numbered 0 to 5, zero being none.
 */
namespace FAIAObjects.Common
{
    enum FAIAAddressType
    {
        NoneAddress = 0,
        StreetAddress = 1,
        PostalAddress = 2,
        BillingAddress = 3,
        ShipToAddress = 4,
        ShipFromAddress = 5
    }
}
