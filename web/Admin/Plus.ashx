<%@ WebHandler Language="C#" Class="Management.Plus" %>
