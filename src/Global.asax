<%@ Application Inherits="SalonWebsite.MvcApplication" %>
