namespace CalveRix.Erp.Processor.fentaLixNetwork.Synchronization {
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Product")]
    public partial class Product : object {
        
        private string ProductCodeField;
        private string DefaultTitleField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get { return this.ProductCodeField; }
            set { this.ProductCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultTitle {
            get { return this.DefaultTitleField; }
            set { this.DefaultTitleField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductDescription")]
    public partial class ProductDescription : object {
        
        private string ProductCodeField;
        private string LanguageCodeField;
        private string TitleField;
        private string ShortDescriptionField;
        private string DescriptionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get { return this.ProductCodeField; }
            set { this.ProductCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode {
            get { return this.LanguageCodeField; }
            set { this.LanguageCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get { return this.TitleField; }
            set { this.TitleField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShortDescription {
            get { return this.ShortDescriptionField; }
            set { this.ShortDescriptionField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { this.DescriptionField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Productgroup")]
    public partial class Productgroup : object {
        
        private string ProductgroupCodeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductgroupCode {
            get { return this.ProductgroupCodeField; }
            set { this.ProductgroupCodeField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductgroupDescription")]
    public partial class ProductgroupDescription : object {
        
        private string ProductgroupCodeField;
        private string LanguageCodeField;
        private string TitleField;
        private string DescriptionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductgroupCode {
            get { return this.ProductgroupCodeField; }
            set { this.ProductgroupCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode {
            get { return this.LanguageCodeField; }
            set { this.LanguageCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Title {
            get { return this.TitleField; }
            set { this.TitleField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get { return this.DescriptionField; }
            set { this.DescriptionField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductgroupProduct")]
    public partial class ProductgroupProduct : object {
        
        private string ProductgroupCodeField;
        private string ProductCodeField;
        private int SequenceField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductgroupCode {
            get { return this.ProductgroupCodeField; }
            set { this.ProductgroupCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductCode {
            get { return this.ProductCodeField; }
            set { this.ProductCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Sequence {
            get { return this.SequenceField; }
            set { this.SequenceField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Propertyvalue")]
    public partial class Propertyvalue : object {
        
        private string PropertyCodeField;
        private string EntityCodeField;
        private int EntityTypeField;
        private int NumericValueField;
        private decimal DecimalValueField;
        private bool BoolValueField;
        private System.DateTime DateTimeValueField;
        private string ShorttextValueField;
        private string LongtextValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PropertyCode {
            get { return this.PropertyCodeField; }
            set { this.PropertyCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityCode {
            get { return this.EntityCodeField; }
            set { this.EntityCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntityType {
            get { return this.EntityTypeField; }
            set { this.EntityTypeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumericValue {
            get { return this.NumericValueField; }
            set { this.NumericValueField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal DecimalValue {
            get { return this.DecimalValueField; }
            set { this.DecimalValueField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool BoolValue {
            get { return this.BoolValueField; }
            set { this.BoolValueField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateTimeValue {
            get { return this.DateTimeValueField; }
            set { this.DateTimeValueField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShorttextValue {
            get { return this.ShorttextValueField; }
            set { this.ShorttextValueField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LongtextValue {
            get { return this.LongtextValueField; }
            set { this.LongtextValueField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PropertyvalueDescription")]
    public partial class PropertyvalueDescription : object {
        
        private string PropertyCodeField;
        private string EntityCodeField;
        private int EntityTypeField;
        private string LanguageCodeField;
        private string ShorttextValueField;
        private string LongtextValueField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PropertyCode {
            get { return this.PropertyCodeField; }
            set { this.PropertyCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EntityCode {
            get { return this.EntityCodeField; }
            set { this.EntityCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int EntityType {
            get { return this.EntityTypeField; }
            set { this.EntityTypeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LanguageCode {
            get { return this.LanguageCodeField; }
            set { this.LanguageCodeField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShorttextValue {
            get { return this.ShorttextValueField; }
            set { this.ShorttextValueField = value; }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LongtextValue {
            get { return this.LongtextValueField; }
            set { this.LongtextValueField = value; }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class SyncInClient : System.ServiceModel.ClientBase<ISyncIn>, ISyncIn {
        
        public SyncInClient() {
        }
        
        public void SyncProducts(string securityKey, int webshopId, Product[] items) {
            base.Channel.SyncProducts(securityKey, webshopId, items);
        }
        
        public void SyncProductDescriptions(string securityKey, int webshopId, ProductDescription[] items) {
            base.Channel.SyncProductDescriptions(securityKey, webshopId, items);
        }
        
        public void SyncProductgroup(string securityKey, int webshopId, Productgroup[] items) {
            base.Channel.SyncProductgroup(securityKey, webshopId, items);
        }
        
        public void SyncProductgroupDescription(string securityKey, int webshopId, ProductgroupDescription[] items) {
            base.Channel.SyncProductgroupDescription(securityKey, webshopId, items);
        }
        
        public void SyncProductgroupProduct(string securityKey, int webshopId, ProductgroupProduct[] items) {
            base.Channel.SyncProductgroupProduct(securityKey, webshopId, items);
        }
        
        public void SyncPropertyvalue(string securityKey, int webshopId, Propertyvalue[] items) {
            base.Channel.SyncPropertyvalue(securityKey, webshopId, items);
        }
        
        public void SyncPropertyvalueDescription(string securityKey, int webshopId, PropertyvalueDescription[] items) {
            base.Channel.SyncPropertyvalueDescription(securityKey, webshopId, items);
        }
    }
}
