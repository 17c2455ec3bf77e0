#pragma warning disable 1591

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IMailTransferService")]
public interface IMailTransferService {
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMailTransferService/HelloName", ReplyAction="http://tempuri.org/IMailTransferService/HelloNameResponse")]
    System.IAsyncResult BeginHelloName(string name, System.AsyncCallback callback, object asyncState);
    
    string EndHelloName(System.IAsyncResult result);
    
    [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IMailTransferService/SendMailAndCopyFull", ReplyAction="http://tempuri.org/IMailTransferService/SendMailAndCopyFullResponse")]
    System.IAsyncResult BeginSendMailAndCopyFull(byte[] bytes, System.AsyncCallback callback, object asyncState);
    
    void EndSendMailAndCopyFull(System.IAsyncResult result);
}
#pragma warning restore 1591
