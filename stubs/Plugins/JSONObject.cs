// Stand-in for the JSONObject library: builds and reads flat JSON objects by handing on to System.Text.Json.
using System.Text.Json.Nodes;

public class JSONObject
{
    private JsonNode m_Node;

    public JSONObject()
    {
        m_Node = new JsonObject();
    }

    public JSONObject(string text)
    {
        m_Node = JsonNode.Parse(text);
    }

    private JSONObject(JsonNode node)
    {
        m_Node = node;
    }

    /// <summary>
    /// The number this node holds. A missing field gives a null JSONObject, as the library does.
    /// </summary>
    public float n
    {
        get { return m_Node.GetValue<float>(); }
    }

    public JSONObject this[string name]
    {
        get
        {
            JsonNode field = m_Node.AsObject()[name];
            return field == null ? null : new JSONObject(field);
        }
    }

    public void AddField(string name, int value)
    {
        m_Node.AsObject()[name] = value;
    }

    public override string ToString()
    {
        return m_Node.ToJsonString();
    }
}
