/*
 * A typed list of Property items that adds nothing to BaseList.
 */
namespace CalveRix.Erp.Processor.Domain
{
    using CalveRix.Erp.Processor.Domain;

    class PropertyList : BaseList<Property >
    {
    }
}
