<%-- Stand-in for the real XDBService web service; its class is built into bin/. --%>
<%@ WebService Language="C#" Class="MDService.XDBService" %>
