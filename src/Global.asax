<%@ Application Codebehind="Global.asax.cs" Inherits="movie_project.MvcApplication" Language="C#" %>
