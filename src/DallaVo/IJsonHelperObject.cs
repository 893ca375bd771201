/*
 * JSON serialisation contract; flags choose private-member inclusion, type handling and, for
 * output only, indentation.
 */
namespace DallaVo {
    public interface IJsonHelperObject {
        string SerialiseObject(object jsonObject, bool includePrivateVariables = false, bool useTypeHandling = true, bool indented = false);
        TObject DeserialiseObject<TObject>(string json, bool includePrivateVariables = false, bool useTypeHandling = true);
    }
}
