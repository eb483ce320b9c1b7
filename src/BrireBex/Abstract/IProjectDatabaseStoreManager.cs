/*
 * Offers the same operations as IProjectDatabaseStore at view-model level. It takes a
 * ProjectDetailsViewModel and returns AvailableProjectViewModel lists, and its NewProject returns
 * nothing. It adds ValidateUserProjects, keyed by user id.
 */
using System;
using System.Collections.Generic;
using BrireBex.Models;
using BrireBex.ViewModels;

namespace BrireBex.Abstract
{
    internal interface IProjectDatabaseStoreManager
    {
        void SaveProjectAsNew(ProjectDetailsViewModel projectDetails, Guid userId);
        void SaveCurrentProjectToLastSave(Guid userId);
        void LoadProject(Guid projectId, Guid userId);
        void NewProject(Guid userId);

        void ValidateUserProjects(Guid userId);

        List<AvailableProjectViewModel> GetAvailableProjects(Guid userId, int numberToGet);
        List<AvailableProjectViewModel> GetAvailableProjects(Guid userId);
    }
}
