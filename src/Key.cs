/// <summary>
/// On pickup, gives the collecting player's PlayerRelated a key of this instance's type.
/// </summary>
public class Key : CollectableBase
{
    public KeyType type;


    protected override void OnCollected()
    {
        player.GetComponent<PlayerRelated>().AddKey(type);
    }
}
