<%@ Application Inherits="VELRETRO.Global" Language="C#" %>
