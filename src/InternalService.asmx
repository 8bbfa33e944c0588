<%@ WebService Language="C#" Class="GARRETEC.API.InternalService" %>
