// Stand-in for Windows Installer's msi.dll (Windows only): the calls C2Interop.CMsiInterop declares,
// built as libmsistandin.so that Mono loads through C2Interop.dll.config.
//
// The installed products and their patches are kept in a text file, one a line, tab-separated:
//     product <ProductCode> <UpgradeCode> <ProductVersion> <ProductName>
//     patch   <ProductCode> <PatchCode>
// at the path in the environment variable MSISTANDIN_DATABASE (default ~/.msi-standin).
// A package here is a text file of Name=Value lines, as the Property table holds them: a product
// package (.msi) has ProductCode, UpgradeCode, ProductVersion, ProductName; a patch package (.msp)
// has PatchCode and TargetProductCode (several separated by ';').
#include <cstdlib>
#include <fstream>
#include <map>
#include <sstream>
#include <string>
#include <strings.h>
#include <vector>

namespace
{
    const unsigned ERROR_SUCCESS = 0;
    const unsigned ERROR_INVALID_PARAMETER = 87;
    const unsigned ERROR_MORE_DATA = 234;
    const unsigned ERROR_NO_MORE_ITEMS = 259;
    const unsigned ERROR_UNKNOWN_PRODUCT = 1605;
    const unsigned ERROR_UNKNOWN_PROPERTY = 1608;
    const unsigned ERROR_INSTALL_PACKAGE_OPEN_FAILED = 1619;
    const unsigned ERROR_PATCH_PACKAGE_OPEN_FAILED = 1635;
    const unsigned ERROR_PATCH_TARGET_NOT_FOUND = 1642;

    struct Product
    {
        std::string code, upgrade, version, name;
        std::vector<std::string> patches;
    };

    int g_uiLevel = 1; // INSTALLUILEVEL_DEFAULT

    std::string Narrow(const char16_t* s)
    {
        std::string r;
        for (; s && *s; ++s)
        {
            unsigned c = *s;
            if (c < 0x80) r += char(c);
            else if (c < 0x800) { r += char(0xC0 | (c >> 6)); r += char(0x80 | (c & 0x3F)); }
            else { r += char(0xE0 | (c >> 12)); r += char(0x80 | ((c >> 6) & 0x3F)); r += char(0x80 | (c & 0x3F)); }
        }
        return r;
    }

    std::u16string Widen(const std::string& s)
    {
        std::u16string r;
        for (size_t i = 0; i < s.size(); ++i)
        {
            unsigned char c = s[i];
            if (c < 0x80) r += char16_t(c);
            else if ((c & 0xE0) == 0xC0 && i + 1 < s.size()) { r += char16_t(((c & 0x1F) << 6) | (s[i + 1] & 0x3F)); i += 1; }
            else if (i + 2 < s.size()) { r += char16_t(((c & 0x0F) << 12) | ((s[i + 1] & 0x3F) << 6) | (s[i + 2] & 0x3F)); i += 2; }
        }
        return r;
    }

    bool Same(const std::string& a, const std::string& b)
    {
        return strcasecmp(a.c_str(), b.c_str()) == 0;
    }

    std::string DatabasePath()
    {
        const char* p = getenv("MSISTANDIN_DATABASE");
        if (p && *p) return p;
        const char* h = getenv("HOME");
        return std::string(h ? h : ".") + "/.msi-standin";
    }

    std::vector<std::string> Split(const std::string& line, char sep)
    {
        std::vector<std::string> r;
        std::stringstream ss(line);
        std::string item;
        while (std::getline(ss, item, sep)) r.push_back(item);
        return r;
    }

    std::vector<Product> Load()
    {
        std::vector<Product> products;
        std::ifstream in(DatabasePath());
        std::string line;
        while (std::getline(in, line))
        {
            std::vector<std::string> f = Split(line, '\t');
            if (f.size() >= 5 && f[0] == "product")
                products.push_back(Product{f[1], f[2], f[3], f[4], {}});
            else if (f.size() >= 3 && f[0] == "patch")
                for (Product& p : products)
                    if (Same(p.code, f[1])) p.patches.push_back(f[2]);
        }
        return products;
    }

    void Store(const std::vector<Product>& products)
    {
        std::ofstream out(DatabasePath(), std::ios::trunc);
        for (const Product& p : products)
        {
            out << "product\t" << p.code << '\t' << p.upgrade << '\t' << p.version << '\t' << p.name << '\n';
            for (const std::string& patch : p.patches)
                out << "patch\t" << p.code << '\t' << patch << '\n';
        }
    }

    // the Name=Value lines of a package; false when it can't be read
    bool ReadPackage(const char16_t* path, std::map<std::string, std::string>& props)
    {
        std::ifstream in(Narrow(path));
        if (!in) return false;
        std::string line;
        while (std::getline(in, line))
        {
            if (!line.empty() && line.back() == '\r') line.pop_back();
            size_t eq = line.find('=');
            if (eq != std::string::npos) props[line.substr(0, eq)] = line.substr(eq + 1);
        }
        return true;
    }

    // copies a GUID-sized value into a buffer of 39 characters
    void CopyCode(const std::string& value, char16_t* buf)
    {
        std::u16string w = Widen(value).substr(0, 38);
        for (size_t i = 0; i < w.size(); ++i) buf[i] = w[i];
        buf[w.size()] = 0;
    }

    Product* Find(std::vector<Product>& products, const std::string& code)
    {
        for (Product& p : products)
            if (Same(p.code, code)) return &p;
        return nullptr;
    }
}

extern "C"
{
    unsigned MsiEnumRelatedProductsW(const char16_t* upgradeCode, unsigned reserved, unsigned index, char16_t* productBuf)
    {
        if (!upgradeCode || !productBuf || reserved != 0) return ERROR_INVALID_PARAMETER;
        unsigned n = 0;
        for (const Product& p : Load())
            if (Same(p.upgrade, Narrow(upgradeCode)) && n++ == index)
            {
                CopyCode(p.code, productBuf);
                return ERROR_SUCCESS;
            }
        return ERROR_NO_MORE_ITEMS;
    }

    unsigned MsiEnumProductsW(unsigned index, char16_t* productBuf)
    {
        if (!productBuf) return ERROR_INVALID_PARAMETER;
        std::vector<Product> products = Load();
        if (index >= products.size()) return ERROR_NO_MORE_ITEMS;
        CopyCode(products[index].code, productBuf);
        return ERROR_SUCCESS;
    }

    unsigned MsiGetProductInfoW(const char16_t* product, const char16_t* property, char16_t* valueBuf, unsigned* pcchValueBuf)
    {
        if (!product || !property) return ERROR_INVALID_PARAMETER;
        std::vector<Product> products = Load();
        Product* p = Find(products, Narrow(product));
        if (!p) return ERROR_UNKNOWN_PRODUCT;
        std::string name = Narrow(property), value;
        if (name == "VersionString") value = p->version;
        else if (name == "ProductName" || name == "InstalledProductName") value = p->name;
        else return ERROR_UNKNOWN_PROPERTY;
        std::u16string w = Widen(value);
        if (!pcchValueBuf) return valueBuf ? ERROR_INVALID_PARAMETER : ERROR_SUCCESS;
        unsigned size = *pcchValueBuf;
        *pcchValueBuf = unsigned(w.size());
        if (!valueBuf) return ERROR_SUCCESS;
        if (size <= w.size())
        {
            if (size > 0)
            {
                w.copy(valueBuf, size - 1);
                valueBuf[size - 1] = 0;
            }
            return ERROR_MORE_DATA;
        }
        w.copy(valueBuf, w.size());
        valueBuf[w.size()] = 0;
        return ERROR_SUCCESS;
    }

    unsigned MsiEnumPatchesW(const char16_t* product, unsigned index, char16_t* patchBuf, char16_t* transformsBuf, unsigned* pcchTransformsBuf)
    {
        if (!product || !patchBuf || !transformsBuf || !pcchTransformsBuf) return ERROR_INVALID_PARAMETER;
        std::vector<Product> products = Load();
        Product* p = Find(products, Narrow(product));
        if (!p) return ERROR_UNKNOWN_PRODUCT;
        if (index >= p->patches.size()) return ERROR_NO_MORE_ITEMS;
        CopyCode(p->patches[index], patchBuf);
        // the stand-in keeps no transforms
        if (*pcchTransformsBuf > 0) transformsBuf[0] = 0;
        *pcchTransformsBuf = 0;
        return ERROR_SUCCESS;
    }

    int MsiSetInternalUI(unsigned uiLevel, void** phWnd)
    {
        int previous = g_uiLevel;
        if (uiLevel != 0) g_uiLevel = int(uiLevel); // INSTALLUILEVEL_NOCHANGE keeps it
        return previous;
    }

    // installs a product package; a product installed under the same product code is
    // reinstalled at the package's version, others of the same upgrade code are replaced
    unsigned MsiInstallProductW(const char16_t* packagePath, const char16_t* commandLine)
    {
        std::map<std::string, std::string> props;
        if (!packagePath || !ReadPackage(packagePath, props) || props["ProductCode"].empty())
            return ERROR_INSTALL_PACKAGE_OPEN_FAILED;
        std::vector<Product> products = Load(), kept;
        Product installed{props["ProductCode"], props["UpgradeCode"], props["ProductVersion"], props["ProductName"], {}};
        for (const Product& p : products)
        {
            if (Same(p.code, installed.code)) installed.patches = p.patches;
            else if (installed.upgrade.empty() || !Same(p.upgrade, installed.upgrade)) kept.push_back(p);
        }
        kept.push_back(installed);
        Store(kept);
        return ERROR_SUCCESS;
    }

    // applies a patch package to each installed product it targets
    unsigned MsiApplyPatchW(const char16_t* patchPackage, const char16_t* installPackage, int installType, const char16_t* commandLine)
    {
        std::map<std::string, std::string> props;
        if (!patchPackage || !ReadPackage(patchPackage, props) || props["PatchCode"].empty())
            return ERROR_PATCH_PACKAGE_OPEN_FAILED;
        std::vector<Product> products = Load();
        bool applied = false;
        for (const std::string& target : Split(props["TargetProductCode"], ';'))
        {
            Product* p = Find(products, target);
            if (!p) continue;
            applied = true;
            bool present = false;
            for (const std::string& patch : p->patches) present = present || Same(patch, props["PatchCode"]);
            if (!present) p->patches.push_back(props["PatchCode"]);
        }
        if (!applied) return ERROR_PATCH_TARGET_NOT_FOUND;
        Store(products);
        return ERROR_SUCCESS;
    }
}
