namespace CalveRix.Erp.Processor.fentaLixNetwork.Synchronization {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="fentaLixNetwork.Synchronization.ISyncIn")]
    public interface ISyncIn {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncProducts", ReplyAction="http://tempuri.org/ISyncIn/SyncProductsResponse")]
        void SyncProducts(string securityKey, int webshopId, Product[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncProductDescriptions", ReplyAction="http://tempuri.org/ISyncIn/SyncProductDescriptionsResponse")]
        void SyncProductDescriptions(string securityKey, int webshopId, ProductDescription[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncProductgroup", ReplyAction="http://tempuri.org/ISyncIn/SyncProductgroupResponse")]
        void SyncProductgroup(string securityKey, int webshopId, Productgroup[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncProductgroupDescription", ReplyAction="http://tempuri.org/ISyncIn/SyncProductgroupDescriptionResponse")]
        void SyncProductgroupDescription(string securityKey, int webshopId, ProductgroupDescription[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncProductgroupProduct", ReplyAction="http://tempuri.org/ISyncIn/SyncProductgroupProductResponse")]
        void SyncProductgroupProduct(string securityKey, int webshopId, ProductgroupProduct[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncPropertyvalue", ReplyAction="http://tempuri.org/ISyncIn/SyncPropertyvalueResponse")]
        void SyncPropertyvalue(string securityKey, int webshopId, Propertyvalue[] items);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISyncIn/SyncPropertyvalueDescription", ReplyAction="http://tempuri.org/ISyncIn/SyncPropertyvalueDescriptionResponse")]
        void SyncPropertyvalueDescription(string securityKey, int webshopId, PropertyvalueDescription[] items);
    }
}
