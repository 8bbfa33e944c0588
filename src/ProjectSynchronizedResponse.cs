/*
 * Serializable data contract response with no members beyond those of BaseResponse.
 */
using System;
using GARRETEC.API.Framework;
using System.Runtime.Serialization;
using System.ServiceModel;
using GARRETEC.API.Entity;

namespace GARRETEC.API
{
    [Serializable()]
    [DataContract]
    public class ProjectSynchronizedResponse : BaseResponse
    {
    }
}
