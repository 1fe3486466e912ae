/*
 * A typed list of ProductgroupDescription items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class ProductgroupDescriptionList : BaseList<ProductgroupDescription >
    {
    }
}
