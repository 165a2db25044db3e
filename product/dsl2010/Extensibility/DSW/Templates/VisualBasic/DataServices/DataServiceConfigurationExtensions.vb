Imports System.Data.Services
Imports System.Runtime.CompilerServices

Namespace Telerik.DataAccess.DataServices
    ''' <summary>The rights of an entity set from whether it may be inserted, updated and deleted.</summary>
    Public Module DataServiceConfigurationExtensions
        <Extension()>
        Public Sub SetAccessRules(ByVal config As DataServiceConfiguration, ByVal entitySet As String, ByVal insert As Boolean, ByVal update As Boolean, ByVal delete As Boolean)
            Dim rights As EntitySetRights = EntitySetRights.AllRead
            If insert Then
                rights = rights Or EntitySetRights.WriteAppend
            End If

            If update Then
                rights = rights Or EntitySetRights.WriteReplace Or EntitySetRights.WriteMerge
            End If

            If delete Then
                rights = rights Or EntitySetRights.WriteDelete
            End If

            config.SetEntitySetAccessRule(entitySet, rights)
        End Sub
    End Module
End Namespace
