/*
 * Declares per-user project persistence over ProjectModel objects. It can save a project as new,
 * save the current project, load by project id, create a new project, and list available projects,
 * with an optional cap on the count.
 */
using System;
using System.Collections.Generic;
using BrireBex.Models;

namespace BrireBex.Abstract
{
    internal interface IProjectDatabaseStore
    {
        void SaveProjectAsNew(ProjectModel project, Guid userId);
        void SaveCurrentProjectToLastSave(Guid userId);
        void LoadProject(Guid projectId, Guid userId);
        /// <summary>
        /// NewProject returns the created model, unlike the manager's NewProject.
        /// </summary>
        ProjectModel NewProject(Guid userId);

        List<AvailableProjectModel> GetAvailableProjects(Guid userId);
        List<AvailableProjectModel> GetAvailableProjects(Guid userId, int numberToGet);
    }
}
