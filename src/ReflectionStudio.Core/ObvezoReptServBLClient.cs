/*
 * Declares a one-operation WCF contract that takes SQL text and returns a DataSet, and a client
 * that forwards each call through its channel to the configured endpoint.
 */
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;
namespace ReflectionStudio.Core
{
    [ServiceContract]
    public interface IObvezoReptServBL
    {
        [OperationContract]
        DataSet GetData(string sql);
    }
    public class ObvezoReptServBLClient : ClientBase<IObvezoReptServBL>, IObvezoReptServBL
    {
        public ObvezoReptServBLClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }
        public DataSet GetData(string sql)
        {
            return Channel.GetData(sql);
        }
    }
}
