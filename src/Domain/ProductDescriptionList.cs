/*
 * A typed list of ProductDescription items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class ProductDescriptionList : BaseList<ProductDescription >
    {
    }
}
