/// <summary>
/// Plain data holder that pairs a type tag with a float score bonus.
/// </summary>
public class EventAdditionGoods {

    public string type;                         //Agency AddScore
    public float scoreAddition;                          
}
