/// <summary>
/// Pairs a toy item with the sender that reported it. Both isSimilarTo overloads return true only
/// when the item and the sender are each equal; the TagData overload reads fields of its argument,
/// so a null argument throws.
/// </summary>
public class TagData {
	
	//--------------------------------------
	// MEMBERS
	//--------------------------------------
	
	public TOY_ITEM tag;
	public TOY_SENDER sender;
	
	//--------------------------------------
	// CONSTRUCTOR
	//--------------------------------------
	
	public TagData(TOY_ITEM tag, TOY_SENDER sender)
	{
		this.tag = tag;
		this.sender = sender;
	}
	
	public bool isSimilarTo(TagData tagData)
	{
		return tag == tagData.tag && sender == tagData.sender;
	}
	
	public bool isSimilarTo(TOY_ITEM tag, TOY_SENDER sender)
	{
		return this.tag == tag && this.sender == sender;
	}
}
