namespace RemoteABMTransactionProcessor.ServiceReference1 {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReference1.IABMOCXTransactionService")]
    public interface IABMOCXTransactionService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IABMOCXTransactionService/Process", ReplyAction="http://tempuri.org/IABMOCXTransactionService/ProcessResponse")]
        string Process(int company, int user, string header, string lines);
    }
    
}
