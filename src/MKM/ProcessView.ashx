<%@ WebHandler Language="C#" Class="PeltaroWf.Web.ProcessView" %>
