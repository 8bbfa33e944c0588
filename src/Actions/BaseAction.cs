/*
 * Runs one API request through a fixed pipeline: Execute creates the response, validates, runs the
 * subclass's execute, then copies MessageId and logs collected errors. When request and response
 * derive from BaseRequest and BaseResponse, validation errors and exceptions end up in the
 * response's Errors list; otherwise exceptions are logged and rethrown. Subclasses supply
 * createResponse, execute and Action, and may override validate.
 */
using System;
using System.Threading;
using System.Security.Principal;
using log4net;
using GARRETEC.API.Entity;
using GARRETEC.API.Framework;

namespace GARRETEC.API.Actions
{
	public abstract class BaseAction<Request, Response>
	{
        /// <summary>
        /// Created on first use per instance; GetType() gives the runtime subclass, so entries are
        /// logged under the concrete action's type.
        /// </summary>
        private ILog log = null;
        protected ILog Log
        {
            get
            {
                if (log == null)
                {
                    log = LogManager.GetLogger(GetType());
                }
                return log;
            }
        }

		public virtual Response Execute(Request request)
		{
			Response response = createResponse();
			// Either cast yields null when a generic type doesn't derive from BaseRequest or
			// BaseResponse; each later use of resp and req here checks for that.
			BaseRequest req = request as BaseRequest;
			BaseResponse resp = response as BaseResponse;

            Log.Debug(string.Format("Current Principal - {0}", Thread.CurrentPrincipal.Identity.Name));
            if (WindowsIdentity.GetCurrent() != null)
                Log.Debug(string.Format("Windows Principal- {0}", WindowsIdentity.GetCurrent().Name));

            if (req is AuthenticationRequest)
            {
                Log.Debug(string.Format("Start Request {0} for authenticated session", Action.ToString()));
            }
            else
            {
                Log.Debug(string.Format("Start Request {0} ", Action.ToString()));
            }

            Log.Debug("Start Validate");
            // execute runs only when validation returns true; with the base validate, a failure's
            // errors already sit in the response.
            if (validate(request, response))
			{
                Log.Debug("End Validate");

                try
                {
                    Log.Debug("Start Execute");
                    execute(request, response);
                    Log.Debug("End Execute");
                }
                catch (Exception ex)
                {
                    Log.Debug("Execution failed");
                    if (resp != null)
                    {
                        // The caller receives the exception text as UserHint and the stack trace
                        // plus source as Message, and the response is returned normally.
                        Error error = new Error();
                        error.Code = ErrorCodes.UnhandledException;
                        error.UserHint = ex.Message;
                        error.Message = ex.StackTrace + "\r\nSource:" + ex.Source;
                        resp.Errors.Add(error);
                    }
                    else
                    {
                        wrapException(ex.Message, ex);
                        // A bare throw keeps the original stack trace after logging.
                        throw;
                    }
                }
			}
            else
            {
                Log.Debug("Validation Failed");
            }
			// Runs whether validation or execution succeeded or not, so a response carries its
			// request's MessageId.
			if (resp != null && req != null)
			{
				resp.MessageId = req.MessageId;
			}
			if (resp != null && resp.Errors.Count > 0)
			{
				APIManager.ErrorLog(resp.Errors);
			}
            Log.Debug("End Request");
			return response;
		}

        protected virtual void wrapException(Exception ex)
        {
            APIManager.ExceptionLog(ex);
        }

        protected virtual void wrapException(string title, Exception ex)
        {
            APIManager.ExceptionLog(title, ex);
        }

		protected abstract Response createResponse();
		protected abstract void execute(Request request, Response response);
		/// <summary>
		/// Assigns the request's Validate list to the response's Errors, replacing the previous
		/// list; a non-BaseRequest gives an empty list and true. Execute reads resp.Errors
		/// afterwards, so an override should still set it.
		/// </summary>
		protected virtual bool validate(Request request, Response response)
		{
			BaseRequest baseRequest = request as BaseRequest;
			BaseResponse baseResponse = response as BaseResponse;
	
			bool result = true;

			System.Collections.Generic.List<Error> error = null;

			if (baseRequest != null)
				error = baseRequest.Validate();

			if (error != null)
				result &= error.Count == 0;
			else
				error = new System.Collections.Generic.List<Error>();
			
			if(baseResponse != null)
				baseResponse.Errors = error;
			
			return result;
		}

        protected static void BackGroundCallClearTempDirectories(Object state)
		{
            APIManager.ClearTempDirectories();
		}

        public abstract ActionType Action
        {
            get;
        }



        public virtual int VersionAPI { get { return 2; } }

    }
}
