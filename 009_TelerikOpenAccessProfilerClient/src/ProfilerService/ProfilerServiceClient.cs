namespace Telerik.OpenAccess.ProfilerClient.ProfilerService {
    using System;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ProfilerService.IProfilerService")]
    internal interface IProfilerService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetServiceVersion", ReplyAction="http://tempuri.org/IProfilerService/GetServiceVersionResponse")]
        int GetServiceVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetOpenAccessVersion", ReplyAction="http://tempuri.org/IProfilerService/GetOpenAccessVersionResponse")]
        string GetOpenAccessVersion();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetServerTimeUTC", ReplyAction="http://tempuri.org/IProfilerService/GetServerTimeUTCResponse")]
        System.DateTime GetServerTimeUTC();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetDatabaseNames", ReplyAction="http://tempuri.org/IProfilerService/GetDatabaseNamesResponse")]
        string[] GetDatabaseNames();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetMetrics", ReplyAction="http://tempuri.org/IProfilerService/GetMetricsResponse")]
        byte[] GetMetrics(string databaseName, System.DateTime from);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetEventsById", ReplyAction="http://tempuri.org/IProfilerService/GetEventsByIdResponse")]
        byte[] GetEventsById(string databaseName, int fromId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IProfilerService/GetEventsByDate", ReplyAction="http://tempuri.org/IProfilerService/GetEventsByDateResponse")]
        byte[] GetEventsByDate(string databaseName, System.DateTime from);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal class ProfilerServiceClient : System.ServiceModel.ClientBase<IProfilerService>, IProfilerService {
        
        public ProfilerServiceClient() {
        }
        
        public ProfilerServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProfilerServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProfilerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProfilerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public int GetServiceVersion() {
            return base.Channel.GetServiceVersion();
        }
        
        public string GetOpenAccessVersion() {
            return base.Channel.GetOpenAccessVersion();
        }
        
        public System.DateTime GetServerTimeUTC() {
            return base.Channel.GetServerTimeUTC();
        }
        
        public string[] GetDatabaseNames() {
            return base.Channel.GetDatabaseNames();
        }
        
        public byte[] GetMetrics(string databaseName, System.DateTime from) {
            return base.Channel.GetMetrics(databaseName, from);
        }
        
        public byte[] GetEventsById(string databaseName, int fromId) {
            return base.Channel.GetEventsById(databaseName, fromId);
        }
        
        public byte[] GetEventsByDate(string databaseName, System.DateTime from) {
            return base.Channel.GetEventsByDate(databaseName, from);
        }
    }
}
