/*
 * A typed list of Product items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class ProductList : BaseList<Product >
    {
    }
}
