/*
 * Adds nothing to BaseResponse; only its type tells this response apart.
 */
using System;
using System.Xml.Serialization;

namespace GARRETEC.API
{
    [Serializable()]
    [System.Runtime.Serialization.DataContract()]
    public class StopSessionResponse : BaseResponse
    {
    }
}
