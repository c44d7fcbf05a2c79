/*
 * Holds one symbol's description as plain mutable fields: name, size, managed and ADS types,
 * handle, reference, index group/offset and comment.
 */
using System;

namespace AccessFiles.Ams
{
    public struct SymListType
    {
        public string Name;
        public int Size;
        public Type SysType;
        public TwinCAT.Ads.AdsDatatypeId AdsType;
        public string AdsTypeName;
        public int Handle;
        public int Reference;
        public Int64 IdxGrp;
        public Int64 IdxOfst;
        public string Comment;
    }
}
