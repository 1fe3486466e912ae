/*
 * A typed list of ProductgroupProduct items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class ProductgroupProductList : BaseList<ProductgroupProduct >
    {
    }
}
