/*
 * Resolves a session id to a user profile. The id is first looked up in the frontend session
 * store. If that session has a userid, the profile is read with bms_API_smGetUserByID and its
 * access flags are adjusted by the session's usertype. Otherwise the second session store is
 * tried; its userid loses any prefix up to a backslash and the profile is read with
 * bms_spGetBMSUserByID. When neither store yields a userid, a WrongSessionIdentifier error is
 * added and Profile stays null. Both stores use the same DBProvider connection string and the same
 * 180 argument.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Web.Services;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Data.SqlClient;
using System.Data;


using System.Runtime.Serialization.Json;


using GARRETEC.API.Framework;
using GARRETEC.API.Entity;
using GARRETEC.Frontend.FrontendSession;
using GARRETEC.DB;
using GARRETEC.API.Utility;

namespace GARRETEC.API.Actions.Autheticate
{
    public class AutheticateAction : BaseAction<AutheticateRequest, AutheticateResponse>
    {
        protected override AutheticateResponse createResponse()
        {
            return new AutheticateResponse();
        }

        public override GARRETEC.API.Framework.ActionType Action
        {
            get { return ActionType.AutheticateUser; }
        }

        protected override void execute(AutheticateRequest request, AutheticateResponse response)
        {
            DBProvider dbprovider = new DBProvider();
            
            GARRETEC.Frontend.FrontendSession.SessionPersistence session = new GARRETEC.Frontend.FrontendSession.SessionPersistence();
            // A null session or one without a userid sends control to the second store in the else
            // branch.
            GARRETEC.Frontend.FrontendSession.mySession myfesession = session.LoadSession(request.SessionID, dbprovider.DBConnection.ConnectionString, 180);

            if(myfesession != null && !string.IsNullOrEmpty(myfesession["userid"]))
            {
                response.Profile = DataAdapter.GetProfile(dbprovider.ExecuteSelect("bms_API_smGetUserByID", CommandType.StoredProcedure, new SqlParameter("@UserID", myfesession["userid"])));
                if (response.Profile != null)
                {
                    // LCID falls back to 1033 when the session holds none; a non-numeric value
                    // makes Convert.ToInt32 throw FormatException.
                    int lcid = string.IsNullOrEmpty(myfesession["lcid"]) ? 1033 : Convert.ToInt32(myfesession["lcid"]);
                    response.Profile.UserLCID = lcid;                 

                    // Convert.ToInt32 returns 0 for a null string and throws on an empty or
                    // non-numeric one, so usertype must be present and numeric here.
                    Role UserRole = (Role)Convert.ToInt32(myfesession["usertype"]);

                    response.Profile.IsHasAccessToTranslationAgent = (UserRole == Role.Supplier || UserRole == Role.Validator) ? false : response.Profile.IsHasAccessToTranslationAgent;

                    //Agito has access if it's a supplier or validator or a customer with API 
                    response.Profile.IsHasAccessToAgitoTranslate = (UserRole == Role.Supplier || UserRole == Role.Validator) ? true : response.Profile.IsHasAccessToAgitoTranslate;
                    // With the two assignments above, Supplier and Validator end up with Agito
                    // access true and translation-agent access false. Customer keeps both stored
                    // values. Every other role gets Agito access false and keeps its stored
                    // translation-agent value.
                    if (UserRole != Role.Customer)
                    {
                        response.Profile.IsHasAccessToAgitoTranslate = (UserRole == Role.Supplier || UserRole == Role.Validator);
                    }
                }
            }
            else
            {
                GARRETEC.SessionUtility.SessionPersistence sessionBMS = new GARRETEC.SessionUtility.SessionPersistence();
                GARRETEC.SessionUtility.mySession mysesBMS = sessionBMS.LoadSession(request.SessionID, dbprovider.DBConnection.ConnectionString, 180);
                if (mysesBMS == null || string.IsNullOrEmpty(mysesBMS["userid"]))
                {
                    // Neither store knows the session: the response says so, profile still null.
                    Error error = new Error();
                    ExceptionHandlingManager.InitError(error, ErrorCodes.WrongSessionIdentifier);
                    // The error's message template receives the rejected session id.
                    error.Message = String.Format(error.Message, request.SessionID);
                    response.Errors.Add(error);
                }
                else
                {
                    string user = mysesBMS["userid"];
                    // Keeps the text after the first backslash, so "ABC\name" becomes "name";
                    // without a backslash IndexOf gives -1, Remove(0, 0) runs and the id is
                    // unchanged.
                    user = user.Remove(0, user.IndexOf("\\") + 1);

                    response.Profile = DataAdapter.GetProfileBMS
                        (
                            dbprovider.ExecuteSelect
                                (
                                "bms_spGetBMSUserByID",
                                CommandType.StoredProcedure,
                                new SqlParameter("@id", user)
                                )
                        );

                    // This branch sets only the LCID; the role-based access flags are not touched.
                    if (response.Profile != null)
                    {
                        int lcidBMS = string.IsNullOrEmpty(mysesBMS["lcid"]) ? 1033 : Convert.ToInt32(mysesBMS["lcid"]);
                        response.Profile.UserLCID = lcidBMS;
                    }
                    else
                    {
                        // No error is added, so the caller gets a null profile and an empty error
                        // list.
                        Log.DebugFormat("Authentication failed. Profile = null");
                    }
                }
            }            
        }
    }
}
