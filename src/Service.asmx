<%@ WebService Language="C#" Class="GARRETEC.API.Service" %>
