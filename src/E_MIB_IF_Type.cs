/*
 * Names the interface types an adapter entry reports, by numeric code.
 */
namespace AccessFiles.Ams
{
    public enum E_MIB_IF_Type
    {
        MIB_IF_TYPE_OTHER = 1,
        MIB_IF_TYPE_ETHERNET = 6,
        MIB_IF_TYPE_TOKENRING = 9,
        MIB_IF_TYPE_FDDI = 15,
        MIB_IF_TYPE_PPP = 23,
        MIB_IF_TYPE_LOOPBACK = 24,
        MIB_IF_TYPE_SLIP = 28
    }
}
