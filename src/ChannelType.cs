/// <summary>
/// Lists channel kinds as fixed integer codes, with minus one meaning none.
/// </summary>
public enum ChannelType 
{ 
    ChannelType_Nothing = -1, 
    ChannelType_Oppo = 1, 
    ChannelType_Vivo = 2, 
    ChannelType_Mi = 3 
} 
